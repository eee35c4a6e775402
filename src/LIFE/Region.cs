using System;
using System.Collections;

namespace LIFE
{
	/// <summary>
	/// Summary description for Region.
	/// </summary>
	public class Region : LIFE.Object
	{
		/// <summary>
		/// World within the Region occurs.
		/// </summary>
		public World World;
		
		/// <summary>
		/// Locations within the Region.
		/// </summary>
		private ArrayList mLocations =
			new ArrayList();

		/// <summary>
		/// Modularized response routing system.
		/// </summary>
		public HyperParser.RuleGroup Rules = null;

		public Region()
		{
			Rules = new HyperParser.RuleGroup(this, 0);
		}

		/// <summary>
		/// Creates a new Location in the Region.
		/// </summary>
		/// <param name="name">Name of the new Location.</param>
		/// <param name="description">Description of the new Location.</param>
		/// <returns>The new Location.</returns>
		public Location CreateLocation(string name, string description)
		{
			Location newLoc = new Location(name, description);
			// Set the Region's World before creating Locations; it is assigned only here, so later
			// changes to the Region's World don't reach existing Locations.
			newLoc.World = this.World;
			newLoc.Region = this;
			mLocations.Add(newLoc);
			return newLoc;
		}

		/// <summary>
		/// Locations within the Region.
		/// </summary>
		public ArrayList Locations
		{
			get
			{
				return mLocations;
			}
		}

		public override void Parse(Command command, Object sender)
		{
			// Only Shout commands reach the Region's Locations; every other command type stops
			// here.
			if (command.Type == Command.CommandType.Shout)
			{
				foreach (Location location in mLocations)
					location.Parse(command, sender);
			}
		}

		public override void HeartBeat()
		{
		}
	}
}
