namespace LIFE
{
	/// <summary>
	/// A closed door as it stands in a location.  Opening it hands on to its Door.
	/// </summary>
	public class SimpleDoor : SimpleActor
	{
		public Door Door;

		public SimpleDoor( string name, string prefixName, string desc, string[] aliases, Door door ):
			base(name, prefixName, desc, aliases, true, false)
		{
			Door = door;
		}
	}
}
