/*
 * Octavian starts with the security card in his inventory. SendMessage only notes when another
 * actor says something containing "card", and the next heartbeat answers that request once. If he
 * still holds the card, he sets it down in his location as visible and gettable and drops it from
 * his description; otherwise he declines. Either reply goes to every actor in his location.
 */
namespace LIFE.DefaultIF
{
	/// <summary>
	/// Octavian, the medical robot.  He carries a security card and hands it
	/// over, once, to whoever asks him for it.
	/// </summary>
	public class OctavianActor : LIFE.Actor
	{
		public LIFE.SimpleActor securityCard;

		/// <summary>
		/// Set by SendMessage and cleared by the heartbeat, so each request gets exactly one reply.
		/// </summary>
		bool mAsked = false;

		public OctavianActor()
		{
			Name = "Octavian";
			PrefixName = "Octavian, the medical robot";
			Description = "A tall white medical robot with soft rubber hands and a kindly speaker grille.  " +
						"His nameplate reads 'Octavian', and a security card is clipped to his chest.";
			Aliases = new string[] {"octavian", "robot", "medical robot"};
			IsVisible = true;

			securityCard = new LIFE.SimpleActor("security card", "a security card",
				"A blue security card marked 'Engineering - Authorized Personnel Only'.",
				new string[] {"card", "security card"}, false, false);
			securityCard.ScoreValue = 8;
			AddToInventory(securityCard);
		}

		protected override void PrivateHeartBeat()
		{
			if (!mAsked)
				return;
			mAsked = false;

			string reply = "Octavian beeps: 'I am sorry, I have nothing more to give you.'";
			// After the first hand-over the card is gone, so later requests keep the default
			// reply.
			if (Inventory.Actors.Contains(securityCard))
			{
				RemoveFromInventory(securityCard);
				Location.AddActor(securityCard);
				securityCard.IsVisible = true;
				securityCard.IsGettable = true;
				Description = "A tall white medical robot with soft rubber hands and a kindly speaker grille.  His nameplate reads 'Octavian'.";
				reply = "Octavian whirs: 'Of course.  Please take care of it.'  He unclips his security card and sets it down for you.";
			}

			foreach (LIFE.Actor a in Location.Actors)
				a.SendMessage(LIFE.Commands.CmdInfo.GetInstance(this, null, reply));
		}

		public override void SendMessage(LIFE.Commands.BaseCommand command)
		{
			// Case-insensitive substring match, so "Give me your CARD" counts; his own speech is
			// ignored.
			if (command is LIFE.Commands.CmdSay && command.Actor != this && command.mData != null && command.mData.ToLower().IndexOf("card") >= 0)
				mAsked = true;
		}
	}
}
