using LIFE.Commands;
using System;
using System.Collections;
using HyperParser;

namespace LIFE
{
	/// <summary>
	/// Summary description for Tokenizer.
	/// </summary>
	public class Tokenizer
	{
		private World mWorld;

		public Tokenizer(World world)
		{
			mWorld = world;
		}

		/// <summary>
		/// Parses the given string.
		/// </summary>
		/// <param name="actor">Actor issuing the string.</param>
		/// <param name="rawString">String to parse.</param>
		/// <returns>The resulting command, or null if nothing was parsed.</returns>
		public BaseCommand Parse(Actor actor, string rawString)
		{
			// Used to resolve aliases like "n" for "north" first.
			rawString = Preparse(rawString);
											  
			// Create the Parser.
			Parser parser = new Parser(null);

			// Add all local Rules to this Parser...
			parser.CombineRules(actor.Rules);
			
			// Rules are gathered from the narrowest scope outward: the actor, the actors sharing
			// its location, the location's portals, then the location, its region and the world.
			foreach (Actor localActor in actor.Location.Actors)
				parser.CombineRules(localActor.Rules);

			foreach (Actor portal in actor.Location.Portals)
				parser.CombineRules(portal.Rules);

			parser.CombineRules(actor.Location.Rules);
			parser.CombineRules(actor.Location.Region.Rules);
			parser.CombineRules(actor.Location.World.Rules);

			// Gather every actor the parser may match against.
			ArrayList locActors = actor.Location.Actors;
			ArrayList locPortals = actor.Location.Portals;
			ArrayList invActors = actor.Inventory.Actors;

			// Holds location actors, then portals, then inventory, in that order. With 3 actors, 2
			// portals and 4 items it has 9 slots: portals at 3-4, inventory at 5-8.
			Actor[] tokenFodder = new Actor[
				locActors.Count + locPortals.Count + invActors.Count];

			locActors.CopyTo(tokenFodder);
			locPortals.CopyTo(tokenFodder, locActors.Count); 
			invActors.CopyTo(tokenFodder, locActors.Count + locPortals.Count); 
			
			// Begin parsing...
			TokenBlock myBlock = parser.Parse(rawString, tokenFodder);

			// Null means nothing matched; otherwise the matched verb builds the command.
			if (myBlock == null)
				return null;
			else
				return myBlock.Verb.GetInstance(actor, myBlock);
		}

		/// <summary>
		/// Resolves primitive aliases.
		/// </summary>
		/// <param name="data">Data to preparse.</param>
		/// <returns>The preparsed data.</returns>
		public string Preparse(string data)
		{
			// Only the comparison uses the lowercased, trimmed copy; unmatched input is returned
			// exactly as given.
			string test = data.ToLower().Trim();

			// A single letter and the full direction name both become "go <direction>".
			if (test == "n")
				return "go north";

			else if (test == "e")
				return "go east";

			else if (test == "w")
				return "go west";

			else if (test == "s")
				return "go south";

			else if (test == "u")
				return "go up";

			else if (test == "d")
				return "go down";

			else if (test == "north")
				return "go north";

			else if (test == "east")
				return "go east";

			else if (test == "west")
				return "go west";

			else if (test == "south")
				return "go south";

			else if (test == "up")
				return "go up";

			else if (test == "down")
				return "go down";

			else return data;
		}
	}
}
