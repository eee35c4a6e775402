/*
 * Handles "use X in Y" like the door-lock variant. It hands an ActorPlugin Subject and the issuing
 * actor to an ActorSocket Alter's UseItem.
 */
namespace LIFE.Commands {
	public class CmdMemoryUse : BaseCommand {
		public CmdMemoryUse() : base("use", "{use |use the |put |put the |swipe |swipe the }<actor>{ in }<actor>", 2) {}
		
		public override void Execute() {
			if (IsMatch != true || Subject == null) {
				mData = "Use what in what?";
				mActor.SendMessage(this);
			}
			else {
				if (Alter is ActorSocket && Subject is ActorPlugin) {
					((ActorSocket)Alter).UseItem(this.Actor, (ActorPlugin)Subject);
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
