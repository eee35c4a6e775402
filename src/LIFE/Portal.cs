namespace LIFE
{
	/// <summary>
	/// Summary description for Portal.
	/// </summary>
	public class Portal : LIFE.Actor
	{
		/// <summary>
		/// Location to which the Portal leads.
		/// </summary>
		public Location ConnectsTo;
		
		/// <summary>
		/// Location where the Portal is.
		/// </summary>
		public Location WhereIs;

		/// <summary>
		/// Stays null unless assigned after construction; neither the constructor nor GetInstance
		/// sets it.
		/// </summary>
		public Door Door = null;
		
		/// <summary>
		/// Private so that Portals are made only through GetInstance, which is internal to this
		/// assembly.
		/// </summary>
		private Portal(Location whereTo, Location whereIs, string name, string[] aliases, string description)
		{
			ConnectsTo = whereTo;
			WhereIs = whereIs;
			Aliases = aliases;
			Name = name;
			Description = description;
 
		}

		/// <summary>
		/// Retrieves a new Portal.
		/// </summary>
		/// <param name="whereTo">Location to which the Portal will lead.</param>
		/// <param name="whereIs">Location at which the Portal is found.</param>
		/// <param name="name">Name of the Portal.</param>
		/// <param name="aliases">Aliases for the Portal.</param>
		/// <param name="description">Description of the Portal.</param>
		/// <returns>A new instance of a Portal.</returns>
		internal static Portal GetInstance(Location whereTo, Location whereIs, string name, string[] aliases, string description)
		{
			return new Portal(whereTo, whereIs, name, aliases, description);
		}

		/// <summary>
		/// A Portal does nothing each beat except count it.
		/// </summary>
		public override void HeartBeat()
		{
			mHeartBeats++;
		}
	}
}
