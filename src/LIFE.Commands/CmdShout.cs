/*
 * Delivers speech to every actor in every location of every region of the speaker's world, the
 * speaker included. The speaker then reads first-person text and everyone else third-person text.
 */
namespace LIFE.Commands {
	public class CmdShout : BaseCommand {
		public CmdShout() : base("shout", "{shout |shout out }(speech)", 1) {
		}
		
		public override void Execute() {
			foreach (Region reg in mActor.Location.World.Regions) {
				foreach (Location loc in reg.Locations) {
					foreach (Actor actorInLocation in loc.Actors) {
						actorInLocation.SendMessage(this);
					}
				}
			}
		}
		
		public override string InterpretForActor(Actor act) {
			if (mActor == act) {
				return "You shout '" + mData + "'.";
			}
			else {
				return mActor.Name + " shouts '" + mData + "'.";
			}
		}
	}
}
