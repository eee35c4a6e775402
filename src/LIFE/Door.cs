using HyperParser;
using LIFE.Commands;

namespace LIFE
{
	/// <summary>
	/// A door between two locations.  Open, it is a pair of portals, one on each
	/// side; closed, it is a SimpleDoor on each side.  The door puts itself into
	/// both locations and brings the open and close commands with it.
	/// </summary>
	public class Door
	{
		public bool IsLocked = false;

		private string mName;
		private string mOpenDesc;
		private string[] mAliases;
		private Location mWhereIs;
		private Location mWhereTo;
		private string mNameIs;
		private string mNameTo;
		private DoorLock mLock;
		private Rule[] mRules;

		private Portal mPortalIs = null;
		private Portal mPortalTo = null;
		private SimpleDoor mDoorIs;
		private SimpleDoor mDoorTo;

		public Door( string name, string prefixName, string openDesc, string closedDesc, string[] aliases, Location whereIs, Location whereTo, bool isOpen, string nameIs, string nameTo, DoorLock doorLock )
		{
			mName = name;
			mOpenDesc = openDesc;
			mAliases = aliases;
			mWhereIs = whereIs;
			mWhereTo = whereTo;
			mNameIs = nameIs;
			mNameTo = nameTo;
			mLock = doorLock;
			mRules = RuleBuilder.BuildRules(new CmdOpen(), new CmdOpenNone(), new CmdClose(), new CmdCloseNone());

			mDoorIs = new SimpleDoor(name, prefixName, closedDesc, aliases, this);
			mDoorTo = new SimpleDoor(name, prefixName, closedDesc, aliases, this);
			mDoorIs.Rules.Add(mRules);
			mDoorTo.Rules.Add(mRules);

			if( isOpen )
				CreatePortals();
			else
			{
				mWhereIs.AddActor(mDoorIs);
				mWhereTo.AddActor(mDoorTo);
			}
		}

		/// <summary>
		/// Opens the door, unless it is locked or already open.
		/// </summary>
		/// <param name="actor">The actor opening it, told why it can't.</param>
		/// <returns>true if the door was opened.</returns>
		public bool OpenDoor( Actor actor )
		{
			if( IsLocked )
			{
				string msg = "The " + mName + " is locked.";
				if( mLock != null )
					msg += "  Perhaps the " + mLock.FriendlyName + " beside it can help.";
				actor.SendMessage(CmdInfo.GetInstance(actor, null, msg));
				return false;
			}
			if( mPortalIs != null )
			{
				actor.SendMessage(CmdInfo.GetInstance(actor, null, "The " + mName + " is already open."));
				return false;
			}

			mWhereIs.Actors.Remove(mDoorIs);
			mWhereTo.Actors.Remove(mDoorTo);
			CreatePortals();
			return true;
		}

		/// <summary>
		/// Closes the door, unless it is already closed.
		/// </summary>
		/// <param name="actor">The actor closing it, told why it can't.</param>
		/// <returns>true if the door was closed.</returns>
		public bool CloseDoor( Actor actor )
		{
			if( mPortalIs == null )
			{
				actor.SendMessage(CmdInfo.GetInstance(actor, null, "The " + mName + " is already closed."));
				return false;
			}

			mWhereIs.RemovePortal(mPortalIs);
			mWhereTo.RemovePortal(mPortalTo);
			mPortalIs = null;
			mPortalTo = null;
			mWhereIs.AddActor(mDoorIs);
			mWhereTo.AddActor(mDoorTo);
			return true;
		}

		private void CreatePortals()
		{
			mPortalIs = mWhereIs.CreatePortal(mWhereTo, mNameIs, mAliases, mOpenDesc);
			mPortalTo = mWhereTo.CreatePortal(mWhereIs, mNameTo, mAliases, mOpenDesc);
			mPortalIs.Door = this;
			mPortalTo.Door = this;
			mPortalIs.Rules.Add(mRules);
			mPortalTo.Rules.Add(mRules);
		}
	}
}
