using LIFE.Commands;

namespace LIFE
{
	/// <summary>
	/// The crew quarters lock: the janitorial pass opens it, and it has seen
	/// the janitor's mop before.
	/// </summary>
	public class DoorLockJanitor : DoorLock
	{
		private SimpleActor mMop;

		public DoorLockJanitor( string name, string prefixName, string desc, string[] aliases, bool isVisible, Door door, SimpleActor janitorCard, SimpleActor mop ):
			base(name, prefixName, desc, aliases, isVisible, door, janitorCard)
		{
			mMop = mop;
		}

		public override void UseItem( Actor actor, SimpleActor item )
		{
			if( item == mMop && item.Location == actor.Inventory )
			{
				CmdInfo c = CmdInfo.GetInstance(actor, null, "You poke the slot with the mop handle.  The panel is not impressed, though it looks a little cleaner.");
				actor.SendMessage(c);
			}
			else
				base.UseItem(actor, item);
		}
	}
}
