/*
 * Answers walkthru or walkthrough by sending only the issuer a pointer to walkthru.txt with a
 * spoiler warning.
 */
namespace LIFE.Commands {
	public class CmdWalkThru : BaseCommand {
		public CmdWalkThru() : base("walkthru", "{walkthru|walkthrough}", 3) {
		}

		public override void Execute() {
			mData = "Yes, there is a walkthrough.  Please walkthru.txt, but be warned this may spoil your enjoyment of the game.";
			mActor.SendMessage(this);
		}
		
		public override string InterpretForActor(Actor act) {
			return mData;
		}
	}
}
