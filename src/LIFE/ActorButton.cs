using LIFE.Commands;

namespace LIFE
{
	/// <summary>
	/// A button that can be pushed.  Derive from it to make the push do something.
	/// </summary>
	public class ActorButton : SimpleActor
	{
		public ActorButton( string name, string prefixName, string desc, string[] aliases, bool isVisible, bool isGettable ):
			base(name, prefixName, desc, aliases, isVisible, isGettable)
		{
		}

		/// <summary>
		/// Called when an actor pushes the button.
		/// </summary>
		/// <param name="actor">The actor pushing it.</param>
		public virtual void PushMe( Actor actor )
		{
			CmdInfo c = CmdInfo.GetInstance(actor, null, "You push the " + FriendlyName + ", but nothing happens.");
			actor.SendMessage(c);
		}
	}
}
