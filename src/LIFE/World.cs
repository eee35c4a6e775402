/*
 * Builds and runs a text-adventure world. The constructor sets up the parse rules, the tokenizer
 * and the Nether limbo region, then calls virtual hooks that add commands and build the map. Parse
 * and HeartBeat both walk the region list. HeartBeat passes each tick to every region, location
 * and actor. AssignPersona creates a guest persona, places it and gives it the standard command
 * set, and subclasses can override these hooks to supply a different game.
 */
using System;
using LIFE.Commands;

namespace LIFE
{
	public class World : Object
	{	
		/// <summary>
		/// Limbo location: Persona.DestroySelf moves killed players here, and new personas start
		/// here when StartingLocation is null.
		/// </summary>
		public Location NetherLocation;
		
		public Location SuccessLocation;
		
		public Region NetherRegion;
		
		public Tokenizer mTokenizer;
		
		public Location StartingLocation = null;
		
		// Regions in this world.
		private System.Collections.ArrayList mRegions = new System.Collections.ArrayList();
		
		public HyperParser.RuleGroup Rules = null;
		
		/// <summary>
		/// Incremented once per HeartBeat before any object beats, so the first tick sees 1.
		/// </summary>
		public long BeatCount = 0;

		public World()
		{	
			Initialize();
		}
		
		/// <summary>
		/// The tokenizer and NetherLocation must exist before ConstructWorld links portals from
		/// NetherLocation. Because this runs from the base constructor, subclass overrides of
		/// InitializeCmds and ConstructWorld execute before the subclass's own constructor body.
		/// </summary>
		private void Initialize()
		{
			Rules = new HyperParser.RuleGroup(this, 0);
			
			InitializeMandatory();
	
			InitializeCmds();
			
			ConstructWorld();
		}
		
		private void InitializeMandatory()
		{
			mTokenizer = new Tokenizer(this);
		
			// Create a region to hold all 'limbo' locations
			NetherRegion = this.CreateRegion("Nether-region");
			
			NetherLocation = NetherRegion.CreateLocation("Nowhere", "" +
			                                             "You are in blackness and can " +
			                                             "see nothing around you.");
		}
		
		public virtual void InitializeCmds()
		{
		}
		
		public virtual void EquipPersona( Persona persona )
		{
			// A new set of command objects is built for each persona and compiled into rules added
			// to that persona's own rule group.
			BaseCommand[] cmds = new BaseCommand[]
			{
				new CmdSay(),
				new CmdShout(),
				new CmdLook(),
				new CmdLookAt(),
				new CmdGo(),
				new CmdGoNone(),
				new CmdGet(),
				new CmdGetNone(),
				new CmdDrop(),
				new CmdSearchFor(),
				new CmdSearch(),
				new CmdAbout(),
				new CmdHint(),
				new CmdTell(),
				new CmdLaugh(),
				new CmdKick(),
				new CmdJump(),
				new CmdSob(),
				new CmdSmile(),
				new CmdSmileAt(),
				new CmdAttack(),
				new CmdAttackAt(),
				new CmdAttackStop(),
				new CmdInv(),
				new CmdGive(),
				new CmdWalkThru(),
				new CmdPush(),
				new CmdPushNone(),
				new CmdQuit(),
				new CmdRead(),
				new CmdReadAt(),
			};

			persona.Rules.Add( HyperParser.RuleBuilder.BuildRules(cmds) );
		}
		
		/// <summary>
		/// Default demo map: the mirror portal in NetherLocation leads into the forest region, and
		/// each location gets its exits from its own CreateStandardPortals call.
		/// </summary>
		public virtual void ConstructWorld()
		{
		
			Region portalRegion = CreateRegion("Portal Dimension");
			Location forestLocation = portalRegion.CreateLocation("Forest", "You see sunlight pouring in the forested canopy above you.  The grass is green and there is a wonderful smell in the air.");
			
			Portal doorToForest = NetherLocation.CreatePortal( forestLocation, "Shimmering Mirror", new string[] {"mirror","portal" }, "You see a shimmering mirror that gleams like water.");
			
			Location forestLocation1 = portalRegion.CreateLocation("Dense Forest", "The forest grows darker here, and a cold wind blows gently through the trees.  You feel a sense of danger.");
			Location forestLocation2 = portalRegion.CreateLocation("Forest", "The trees form a long corridor running north and south.  Ahead you can see the brush change as the forest becomes a swamp.");
			Location clearingLocation = portalRegion.CreateLocation("Statue Clearing", "The forest ends in a round clearing, where a statue of a hamburger sits atop a marble pedestal.  There is a plaque on the statue.");
		
			forestLocation2.AddActor( new MouseActor(null) );
		
			forestLocation.CreateStandardPortals( forestLocation2, clearingLocation, forestLocation, forestLocation1 );
			
			Location swampLocation = portalRegion.CreateLocation("Swamp", "You see the long corridor end here at the edge of a swamp.  The swamp smells of rotten eggs.");
			forestLocation1.CreateStandardPortals( null, forestLocation, null, null );

			forestLocation2.CreateStandardPortals( swampLocation, null, forestLocation, null );
			
			clearingLocation.CreateStandardPortals( null, null, null, forestLocation );
			swampLocation.CreateStandardPortals( null, null, forestLocation2, null);
			

			// The two trailing false arguments are the isVisible and isGettable flags for the
			// statue and the plaque.
			SimpleActor st = new SimpleActor("burger statue", "a statue of a burger", "A bronze statue in the shape of a burger, atop a marble stand.  It is an amazing work, and features a logo 'M' on the side.", new string[]{"statue"}, false, false);
			SimpleActor pq = new SimpleActor("bronze plaque", "a bronze plaque", "The plaque reads 'For each burger eaten, a step down the one truth path awaits.'", new string[]{"plaque"}, false, false);

			clearingLocation.AddActor(st);
			clearingLocation.AddActor(pq);

		}
		
		/// <summary>
		/// Adding the region to mRegions is what lets Parse and HeartBeat reach it, and the
		/// back-link gives its locations access to this world.
		/// </summary>
		public Region CreateRegion( string name )
		{
			Region newRegion = new Region();
			newRegion.Name = name;
			newRegion.World = this;
			
			mRegions.Add( newRegion );
			
			return newRegion;
		}
		
		public System.Collections.ArrayList Regions
		{
			get 
			{
				return mRegions;
			}
		}
		
		/// <summary>
		/// Only Shout commands are handled, and they are broadcast to every region; any other
		/// command type sent to the world is ignored.
		/// </summary>
		public override void Parse( Command command, Object sender  )
		{				
			if( command.Type == Command.CommandType.Shout )
			{
				foreach( Region i in mRegions )
					i.Parse( command, sender );
			}
		}
	
		/// <summary>
		/// Responds to our heartbeat by distributing the beat to regions and locations and actors
		/// </summary>
		public override void HeartBeat()
		{			
			// Everything is collected first and beaten afterwards, so an actor that is removed or
			// moved during its beat, as Persona.DestroySelf does, does not change a collection
			// that is being enumerated. Objects added during the tick wait until the next beat.
			System.Collections.ArrayList beaters = new System.Collections.ArrayList();
			
			BeatCount++;
			
			foreach( Region r in mRegions )
			{
				beaters.Add(r);
				foreach( Location l in r.Locations )
				{
					beaters.Add( l );
					foreach( Actor a in l.Actors )
						beaters.Add( a );
				}
			}
			
			foreach( Object o in beaters )
				o.HeartBeat();
		}

		/// <summary>
		/// Creates a plain Persona named Guest, puts it in StartingLocation or, when that is null,
		/// in NetherLocation, then gives it the standard commands.
		/// </summary>
		public virtual Persona AssignPersona( ShellClient newClient )
		{
			Persona persona = new Persona( newClient, "Guest" );
						
			if( StartingLocation == null )
				// Default
				NetherLocation.AddActor( persona );
			else
				StartingLocation.AddActor( persona );
				
			EquipPersona( persona );
	
			return persona;
		}
	}
}
