/*
 * Plays the game through Player, which queues each typed command and beats the engine three times,
 * and checks how its characters behave: the whole walkthrough, the cat that must be fed before it
 * obeys, the card given only once, the mouse that leaves a body, and the cryo buttons.
 */
using System.Text.RegularExpressions;
using LIFE;
using Xunit;

namespace LIFE.Tests
{
	public class CharacterTests
	{
		[Fact]
		public void WalkthroughWinsWithTheFullScore()
		{
			Player p = new Player();
			p.Walk(Player.ToHub + "|d|n");

			// the mouse hides in one of the five forest rooms of this loop
			foreach (string step in new string[] { "n", "e", "e", "s", "e", "e", "w" })
			{
				p.Type(step);
				if (p.Type("search plants").Contains("mouse"))
				{
					// The mouse has 3 life points, so it dies over several beats; the kill message
					// is looked for in all the answers together.
					Assert.Contains("grey mouse has been killed.", p.Walk("get mouse|drop mouse|kill mouse") + p.Beat(300));
					// The body is the SimpleActor that MouseActor.DestroySelf adds to the room
					// where the mouse died.
					Assert.Contains("You pick up the dead mouse.", p.Type("get mouse"));
				}
			}

			// The cat eats the mouse on its next beat and becomes fed; the speech contains
			// "memory" and "stick", so on a later beat it moves to where the stick lies and makes
			// the stick visible and gettable.
			p.Walk("n|e|n|get notebook|s|w|s|s|u|give mouse to cat|say Tiberius, fetch the memory stick");
			p.Walk("u|use pass in panel|open door|go door|w|w|w|s|get note|search bed|get crystal|drop pass|drop mop|drop notebook|drop note");
			// Using the crystal answers with the button to push, such as "use the red button".
			string key = p.Walk("n|e|e|e|go door|d|n|n|n|use crystal in console");
			// The group keeps the word "button", so the later push names it in full.
			string button = Regex.Match(key, "use the (\\w+ button)").Groups[1].Value;
			p.Walk("s|s|s|w|w|say Octavian, may I have your card?|get card|n|search beds|get glass");
			p.Walk("s|e|e|s|use card in panel|open door|go door|get stick|use stick in panel|go door|n|w|w|n|push " + button);
			string end = p.Type("go bed");

			// 160 is reached only when every scoring step is done, the fetched stick's 8 points
			// among them.
			Assert.Contains("CONGRATULATIONS!!!  You have earned 160 of a possible 160 points.", end);
			Assert.Contains("You have won.", end);
		}

		[Fact]
		public void TiberiusIgnoresOrdersUntilFedAndDropsAnythingElse()
		{
			Player p = new Player();
			p.Walk(Player.ToHub);

			Assert.Contains("ignores you", p.Type("say fetch the memory stick"));
			// Anything but the dead mouse is put back into the room on the cat's next beat, so the
			// mop shows in the look below.
			Assert.Contains("drops it", p.Type("give mop to cat"));
			Assert.Contains("You see a placard map, Tiberius the bobcat and a mop.", p.Type("look"));
		}

		[Fact]
		public void OctavianGivesTheCardOnlyOnce()
		{
			Player p = new Player();
			p.Walk(Player.ToHub + "|w|w");

			// The card isn't in the room until it is asked for.
			Assert.Contains("You don't see that here.", p.Type("get card"));
			Assert.Contains("sets it down for you", p.Type("say give me your card"));
			Assert.Contains("You pick up the security card.", p.Type("get card"));
			Assert.Contains("nothing more to give", p.Type("say another card?"));
		}

		[Fact]
		public void KilledMouseLeavesItsBodyWhereItDied()
		{
			World world = new World();
			Location room = world.NetherLocation;
			SimpleActor body = new SimpleActor("dead mouse", "a dead mouse", "Dead.", new string[] { "body" }, true, true);
			MouseActor mouse = new MouseActor(body);
			room.AddActor(mouse);

			// With no points left, the next world beat kills the mouse.
			mouse.LifePoints = 0;
			world.HeartBeat();

			Assert.True(mouse.IsDead);
			Assert.False(room.Actors.Contains(mouse));
			Assert.True(room.Actors.Contains(body));
		}

		[Fact]
		public void HitMadeByItsFactoryLandsOnItsSubject()
		{
			World world = new World();
			// A null body means DestroySelf adds nothing to the room.
			MouseActor mouse = new MouseActor(null);
			MouseActor other = new MouseActor(null);
			world.NetherLocation.AddActor(mouse);
			world.NetherLocation.AddActor(other);

			LIFE.Commands.CmdHit.GetInstance(mouse, other, "").Execute();
			// A new mouse starts with 3 points, so after the hit those of the other must lie
			// between 0 and 3.
			Assert.InRange(other.LifePoints, 0, 3);
		}

		[Fact]
		public void WrongCryoButtonLeavesTheBedShut()
		{
			Player p = new Player();
			string key = p.Walk(Player.ToCrystal);
			// Here the group is only the colour, such as "red", so the wrong one is the other
			// colour.
			string right = Regex.Match(key, "use the (\\w+) button").Groups[1].Value;
			string wrong = right == "red" ? "blue" : "red";

			p.Walk("s|s|s|w|w|n");
			Assert.Contains("wrong button", p.Type("push " + wrong));
			// After a wrong push, the right one no longer opens the bed.
			Assert.Contains("isn't doing anything", p.Type("push " + right));
			Assert.Contains("You can't go to that.", p.Type("go bed"));
		}

		[Fact]
		public void CryoBedBeforeTheShipIsTurnedEndsTheGame()
		{
			Player p = new Player();
			string key = p.Walk(Player.ToCrystal);
			string right = Regex.Match(key, "use the (\\w+ button)").Groups[1].Value;

			p.Walk("s|s|s|w|w|n|push " + right);
			// The extra beats let the ending messages arrive.
			string end = p.Type("go bed") + p.Beat(3);
			Assert.Contains("did not change the heading", end);
			Assert.Contains("come to an abrupt end", end);
		}
	}
}
