/*
 * Broadcasts speech to every actor in the speaker's location, the speaker included. Each recipient
 * gets its own phrasing.
 */
namespace LIFE.Commands {
	public class CmdSay : BaseCommand {
		public CmdSay() : base("say", "{say }(speech)", 2) {
		}
		
		/// <summary>
		/// The `new` modifier hides the base GetInstance, so callers get a CmdSay without casting.
		/// </summary>
		public static new CmdSay GetInstance(Actor actor, Actor subject, string content) {
			return (CmdSay)BaseCommand.GetInstance(typeof(CmdSay), actor, subject, content);
		}
	
		public override void Execute() {
			foreach (Actor actorInLocation in mActor.Location.Actors) {
				actorInLocation.SendMessage(this);
			}
		}
		
		public override string InterpretForActor(Actor act) {
			if (mActor == act) {
				return "You say '" + mData + "'.";
			}
			else {
				return mActor.Name + " says '" + mData + "'.";
			}
		}
	}
}
