using LIFE.Commands;

namespace LIFE
{
	/// <summary>
	/// A slot or reader that takes one plugin.  Putting its own plugin in
	/// sets a key, named after the plugin, for the actor who put it there.
	/// </summary>
	public class ActorSocket : SimpleActor
	{
		private ActorPlugin mPlugin;

		public ActorSocket( string name, string prefixName, string desc, string[] aliases, bool isVisible, bool isGettable, ActorPlugin plugin ):
			base(name, prefixName, desc, aliases, isVisible, isGettable)
		{
			mPlugin = plugin;
		}

		/// <summary>
		/// An actor puts an item into the socket.  The socket keeps its own plugin,
		/// so it can only be used once.
		/// </summary>
		/// <param name="actor">The actor using the item.</param>
		/// <param name="item">The item put in.</param>
		public void UseItem( Actor actor, ActorPlugin item )
		{
			string msg = null;
			if( item.Location != actor.Inventory )
				msg = "You need to be holding the " + item.FriendlyName + " first.";
			else if( item != mPlugin )
				msg = "The " + item.FriendlyName + " doesn't fit in the " + FriendlyName + ".";

			if( msg != null )
			{
				actor.SendMessage(CmdInfo.GetInstance(actor, null, msg));
				return;
			}

			actor.RemoveFromInventory(item);
			AddToInventory(item);
			actor.OnSetKey(item.Name, "true");
		}
	}
}
