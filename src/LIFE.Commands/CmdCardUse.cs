/*
 * Handles "use X in Y". A SimpleActor used on a DoorLock goes to the lock's UseItem with the
 * issuing actor, and any other input gets a reply.
 */
namespace LIFE.Commands {
	public class CmdCardUse : BaseCommand {
		public CmdCardUse() : base("use", "{use |use the |put |put the |swipe |swipe the }<actor>{ in }<actor>", 2) {}
		
		public override void Execute() {
			// A failed parse or a missing Subject sends the "Use what" prompt back to the issuer.
			if (IsMatch != true || Subject == null) {
				mData = "Use what in what?";
				mActor.SendMessage(this);
			}
			else {
				if (Alter is DoorLock && Subject is SimpleActor) {
					((DoorLock)Alter).UseItem(this.Actor, (SimpleActor)Subject);
				}
				else {
					mData = "You can't use that here.";
					mActor.SendMessage(this);
				}
			}
		}

		public override string InterpretForActor(Actor act) {
			return mData;
		}
	}
}
