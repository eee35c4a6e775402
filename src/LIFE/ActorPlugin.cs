/*
 * A SimpleActor subclass that passes all six constructor arguments to its base unchanged.
 */
namespace LIFE
{
	public class ActorPlugin: SimpleActor
	{
		public ActorPlugin( string name, string prefixName, string desc, string[] aliases, bool isVisible, bool isGettable ):
			base(name, prefixName, desc, aliases, isVisible, isGettable)
		{
		}
	}
}
