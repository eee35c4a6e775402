namespace LIFE
{
	/// <summary>
	/// Scenery: something to look at and search, never taken.
	/// </summary>
	public class ActorDescribe : SimpleActor
	{
		public ActorDescribe( string name, string prefixName, string desc, string[] aliases ):
			base(name, prefixName, desc, aliases, true, false)
		{
		}
	}
}
