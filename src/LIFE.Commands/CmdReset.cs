/*
 * Answers restart, reset, quit or exit with a reload instruction sent only to the issuing actor.
 */
namespace LIFE.Commands {
	public class CmdReset : BaseCommand {
		public CmdReset(): base("reset", "{restart|reset|quit|exit}", 3) {}
		
		public override void Execute() {
			mData = "To restart, reload the game.";
			mActor.SendMessage(this);
		}
		
		public override string InterpretForActor(Actor act) {
			return mData;
		}
	}
}
