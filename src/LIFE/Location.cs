using System;
using System.Collections;

namespace LIFE
{
	/// <summary>
	/// Summary description for Location.
	/// </summary>
	public class Location : LIFE.Object
	{
		/// <summary>
		/// Region within which the Location occurs.
		/// </summary>
		public Region Region;
		
		/// <summary>
		/// World within which the Location occurs.
		/// </summary>
		public World World;

		/// <summary>
		/// Actors within the Location.
		/// </summary>
		private ArrayList mActors = 
			new ArrayList();

		/// <summary>
		/// Portals within / which originate at the Location.
		/// </summary>
		private ArrayList mPortals = 
			new ArrayList();

		/// <summary>
		/// Modularized response routing system.
		/// </summary>
		public HyperParser.RuleGroup Rules = null;
		
		/// <summary>
		/// World and Region stay unset here; Region.CreateLocation assigns both after construction,
		/// and RemoveActor needs World.
		/// </summary>
		public Location(string name, string description)
		{
			Rules = new HyperParser.RuleGroup(this, 0);
			
			Name = name;
			Description = description;

			// Create default alias for the location.
			Aliases = new string[1];
			// Replaces any earlier Aliases; the default alias is the name plus a period, so
			// "Kitchen" gives "Kitchen.".
			Aliases[0] = name + ".";
		}

		/// <summary>
		/// Actors currently in the Location.
		/// </summary>
		public ArrayList Actors
		{
			get
			{
				// Returns the live list, not a copy; adding to it directly skips AddActor and
				// leaves the actor's Location unchanged.
				return mActors;
			}
		}

		/// <summary>
		/// Place an Actor in the Location.
		/// </summary>
		/// <param name="arriving">Actor to place.</param>
		public void AddActor(Actor arriving)
		{
			// Add the Actor to our bucket.
			mActors.Add(arriving);

			// Set the actor's location to us.
			arriving.Location = this;
		}

		/// <summary>
		/// Creates a portal (link) connecting this Location to another.
		/// </summary>
		/// <param name="whereTo">Destination of the new Portal.</param>
		/// <param name="name">Name of the new Portal.</param>
		/// <param name="aliases">Aliases of the new Portal.</param>
		/// <param name="description">Description of the new Portal.</param>
		/// <returns>A new, configured, Portal.</returns>
		public Portal CreatePortal(Location whereTo, string name, string[] aliases, string description)
		{
			// The portal is recorded only on this Location; the destination gets no return portal,
			// so a two-way link needs a CreatePortal call on each side.
			Portal newPortal = Portal.GetInstance(whereTo, this,  name, aliases, description);
			mPortals.Add(newPortal);
			return newPortal;
		}

		/// <summary>
		/// Removes a Portal from the Location.
		/// </summary>
		/// <param name="toRemove">Portal to remove.</param>
		public void RemovePortal(Portal toRemove)
		{
			// Removing a portal that is not in the list does nothing; only the first matching
			// entry is removed.
			if (mPortals.Contains(toRemove))
				mPortals.Remove(toRemove);
		}

		/// <summary> Helps "set up" standard two-dimensional, orthogonal cardinal Portals. </summary>
		/// <param name="whereToNorth"> Location to which the 'north' Portal will connect.
		/// Pass null to skip this Portal. </param>
		/// <param name="whereToEast"> Location to which the 'east' Portal will connect.
		/// Pass null to skip this Portal. </param>
		/// <param name="whereToSouth"> Location to which the 'south' Portal will connect.
		/// Pass null to skip this Portal. </param>
		/// <param name="whereToWest"> Location to which the 'west' Portal will connect.
		/// Pass null to skip this Portal. </param>
		/// <remarks>
		/// <para> The standard portals will receive the following names:</para>
		/// <para> North ("north"), East ("east"), South ("south"), and West ("west").</para>
		/// <para> For more control, try using CreatePortal() to set up the Portals individually.</para>
		/// </remarks>
		public void CreateStandardPortals(Location whereToNorth, Location whereToEast, Location whereToSouth, Location whereToWest)
		{
			// Each direction is added independently and nothing checks existing portals, so
			// calling this twice adds duplicates. Portals are one-way, as in CreatePortal.
			if (whereToNorth != null)
			{
				Portal PortalN = Portal.GetInstance (whereToNorth, this, "North", new string[]{"north"}, "Northward.");
				mPortals.Add(PortalN);
			}

			if (whereToEast != null)
			{
				Portal PortalE = Portal.GetInstance(whereToEast, this, "East", new string[]{"east"}, "Eastward.");
				mPortals.Add(PortalE);
			}

			if (whereToSouth != null)
			{
				Portal PortalS = Portal.GetInstance(whereToSouth, this, "South", new string[]{"south"}, "Southward.");
				mPortals.Add(PortalS);
			}

			if (whereToWest != null)
			{
				Portal PortalW = Portal.GetInstance(whereToWest, this, "West", new string[]{"west"}, "Westward.");
				mPortals.Add(PortalW);
			}
		}

		/// <summary>
		/// Helps "set up" standard, vertical, Up/Down Portals.
		/// </summary>
		/// <param name="whereToUp">Location to which the 'up' Portal will connect.</param>
		/// <param name="whereToDown">Location to which the 'down' Portal will connect.</param>
		public void CreateUpDownPortals(Location whereToUp, Location whereToDown)
		{
			// Same null-skipping, one-way and duplicate rules as CreateStandardPortals.
			if (whereToUp != null)
			{
				Portal PortalU = Portal.GetInstance (whereToUp, this, "Up", new string[]{"up"}, "Upward.");
				mPortals.Add(PortalU);
			}

			if (whereToDown != null)
			{
				Portal PortalD = Portal.GetInstance (whereToDown, this, "Down", new string[]{"down"}, "Downward.");
				mPortals.Add(PortalD);
			}		
		}

		/// <summary>
		/// Portals at / in this Location.
		/// </summary>
		public ArrayList Portals
		{
			get
			{
				// Live list, not a copy; additions made here bypass CreatePortal.
				return mPortals;
			}
		}

		/// <summary>
		/// Remove an Actor from the Location.
		/// </summary>
		/// <param name="leaving">Actor to remove.</param>
		public void RemoveActor(Actor leaving)
		{
			// The actor points at World.NetherLocation rather than null, which throws if this
			// Location's World was never set.
			leaving.Location = World.NetherLocation;
			mActors.Remove(leaving);
		}

		/// <summary>
		/// Retrieves all the Actors within the Location.
		/// </summary>
		/// <returns>An ArrayList of Actor objects.</returns>
		public ArrayList GetActors()
		{
			// Same live list as the Actors property.
			return mActors;
		}

		public override void HeartBeat()
		{
			// Do nothing at the moment.
		}

		/// <summary>
		/// Parse given Command into Location and pass onwards.
		/// </summary>
		/// <param name="command">Command to parse.</param>
		/// <param name="sender">Object which sent the Command.</param>
		public override void Parse(Command command, Object sender)
		{
			// Actors must not be added or removed while this loop runs; ArrayList enumeration
			// throws InvalidOperationException if the list changes.
			foreach (Actor actor in mActors)
				actor.Parse(command, sender);
		}
	}
}
