using LIFE.Commands;

namespace LIFE
{
	/// <summary>
	/// A security panel beside a door.  Its key, held by an actor, unlocks the door.
	/// </summary>
	public class DoorLock : SimpleActor
	{
		public Door Door;

		private SimpleActor mKey;

		public DoorLock( string name, string prefixName, string desc, string[] aliases, bool isVisible, Door door, SimpleActor key ):
			base(name, prefixName, desc, aliases, isVisible, false)
		{
			Door = door;
			mKey = key;
		}

		/// <summary>
		/// An actor uses an item in the panel.
		/// </summary>
		/// <param name="actor">The actor using the item.</param>
		/// <param name="item">The item used.</param>
		public virtual void UseItem( Actor actor, SimpleActor item )
		{
			string msg;
			if( item.Location != actor.Inventory )
				msg = "You need to be holding the " + item.FriendlyName + " first.";
			else if( item != mKey )
				msg = "The " + FriendlyName + " beeps rudely.  The " + item.FriendlyName + " is not the right key.";
			else if( !Door.IsLocked )
				msg = "The " + FriendlyName + " blinks green.  It is already unlocked.";
			else
			{
				Door.IsLocked = false;
				msg = "The " + FriendlyName + " reads the " + item.FriendlyName + " and blinks green.  You hear the door unlock.";
			}
			actor.SendMessage(CmdInfo.GetInstance(actor, null, msg));
		}
	}
}
