using LIFE.Commands;

namespace LIFE
{
	/// <summary>
	/// Tiberius, the lab bobcat.  Fed the dead mouse, he obeys an order to fetch
	/// the memory stick from its hiding place; hungry, he ignores everyone.
	/// </summary>
	public class CatActor : SimpleActor
	{
		private SimpleActor mDeadMouse;
		private Actor mMemoryStick;
		private Location mMemoryLocation;
		private bool mIsFed = false;
		private bool mHasFetched = false;

		// the last words said to the cat, acted on at the next heart beat
		private string mOrder = null;

		public CatActor( SimpleActor deadMouse, Actor memoryStick, Location memoryLocation ):
			base("Tiberius", "Tiberius the bobcat",
			     "A lean bobcat with tufted ears and a collar tag reading 'Tiberius'.  His ribs show, and he watches you with hungry yellow eyes.",
			     new string[] {"tiberius", "bobcat", "cat"}, true, false)
		{
			mDeadMouse = deadMouse;
			mMemoryStick = memoryStick;
			mMemoryLocation = memoryLocation;
			CanReceive = true;
		}

		/// <summary>
		/// Listens for what is said in the room.
		/// </summary>
		/// <param name="command"></param>
		public override void SendMessage( BaseCommand command )
		{
			if( command is CmdSay && command.Actor != this && command.mData != null )
				mOrder = command.mData.ToLower();
		}

		protected override void PrivateHeartBeat()
		{
			// eat the mouse, turn up the nose at anything else
			Actor[] held = new Actor[Inventory.Actors.Count];
			Inventory.Actors.CopyTo(held);
			foreach( Actor item in held )
			{
				if( item == mDeadMouse )
				{
					Inventory.Actors.Remove(item);
					mIsFed = true;
					Description = "A sleek bobcat with tufted ears and a collar tag reading 'Tiberius'.  He is licking his chops and looks ready to listen.";
					Tell("Tiberius wolfs down the dead mouse and purrs like an engine.");
				}
				else
				{
					RemoveFromInventory(item);
					Location.AddActor(item);
					Tell("Tiberius sniffs the " + item.FriendlyName + " and drops it, unimpressed.");
				}
			}

			if( mOrder == null )
				return;

			string order = mOrder;
			mOrder = null;
			if( !mIsFed )
				Tell("Tiberius stares at you hungrily and ignores you.");
			else if( mHasFetched )
				Tell("Tiberius washes a paw.  He has done his part.");
			else if( order.IndexOf("stick") >= 0 || order.IndexOf("memory") >= 0 )
			{
				mHasFetched = true;
				Tell("Tiberius's ears perk up, and he bounds off toward Engineering.");
				Location.Actors.Remove(this);
				mMemoryLocation.AddActor(this);
				mMemoryStick.IsVisible = true;
				mMemoryStick.IsGettable = true;
				mMemoryStick.ScoreValue = 8;
				Tell("Tiberius squeezes under the shelf, paws out a memory stick and leaves it on the floor.");
			}
			else
				Tell("Tiberius tilts his head.  Whatever you want, that isn't it.");
		}

		private void Tell( string text )
		{
			foreach( Actor a in Location.Actors )
				a.SendMessage(CmdInfo.GetInstance(this, null, text));
		}
	}
}
