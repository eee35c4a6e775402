/*
 * Catch-all single-object use: whatever the target, it only replies that it can't be used here.
 */
namespace LIFE.Commands {
	public class CmdUse : BaseCommand {
		public CmdUse() : base("use", "{use |use the }<actor>", 1) {
		}
		
		public override void Execute() {
			mData = "You can't use that here.";
			mActor.SendMessage(this);
		}

		public override string InterpretForActor(Actor act) {
			return mData;
		}
	}
}
