namespace LIFE
{
	/// <summary>
	/// A plain thing in the world: a name, a description and the aliases
	/// a player may call it by.
	/// </summary>
	public class SimpleActor : Actor
	{
		public SimpleActor( string name, string prefixName, string desc, string[] aliases, bool isVisible, bool isGettable )
		{
			Name = name;
			PrefixName = prefixName;
			Description = desc;
			Aliases = aliases;
			IsVisible = isVisible;
			IsGettable = isGettable;
		}
	}
}
