/*
 * Defines a visible chessboard actor that can be picked up. Its heartbeat only counts ticks, it
 * ignores any message sent to it, and Actor supplies everything else.
 */
namespace LIFE.DefaultIF
{
	public class ActorChessBoard : LIFE.Actor
	{
		int beatCount = 0;

		public ActorChessBoard()
		{
			Name = "A magical chessboard";
			Description = "A beautifully carved electronic chessboard with gold inlay.  " +
						"The pieces are fine brass and titanium, and smells of raw metal.";
			Aliases = new string[] {"chessboard", "chess set"};
			IsGettable = true;
			IsVisible = true;
		}

		protected override void PrivateHeartBeat()
		{
			beatCount++;
		}

		public override void SendMessage(LIFE.Commands.BaseCommand command)
		{
		}
	}
}
