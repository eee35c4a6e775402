/*
 * Checks the answers of single commands typed in the start closet and nearby, and how RuleBuilder
 * turns a command's grammar into one rule per body.
 */
using HyperParser;
using LIFE.Commands;
using Xunit;

namespace LIFE.Tests
{
	public class CommandTests
	{
		[Fact]
		public void LookShowsTheRoomWhatCanBeSeenAndTheExits()
		{
			Player p = new Player();

			string closet = p.Type("look");
			// Look gives the room's title, then its description on the next line.
			Assert.Contains("Service Closet\nThis is a small, cramped closet", closet);
			Assert.Contains("You see a mop, some storage shelves, some supplies and a small door.", closet);
			// While the door is closed it is a thing in the room, not a portal, so no exits are
			// listed; opening it adds the portal.
			Assert.DoesNotContain("Exits:", closet);
			p.Type("open door");
			Assert.Contains("Exits: Door", p.Type("look"));
		}

		[Fact]
		public void LookAtFindsThingsInTheRoomTheExitsAndTheInventory()
		{
			Player p = new Player();

			Assert.Contains("The storage shelves cover the entire wall", p.Type("look at shelves"));
			// The pass is hidden until the shelves are searched.
			Assert.Contains("You don't see that here.", p.Type("look at pass"));
			Assert.Contains("You don't see that here.", p.Type("look at xyzzy"));
			p.Walk("get mop|open door|go door");
			Assert.Contains("Westward.", p.Type("look at west"));
			// Upper case and "the" are accepted.
			Assert.Contains("This dilapidated mop", p.Type("LOOK AT THE MOP"));
		}

		[Fact]
		public void SearchRevealsWhatIsHiddenOnce()
		{
			Player p = new Player();

			// The hidden pass answers differently to get than to look at.
			Assert.Contains("You can't get that.", p.Type("get pass"));
			Assert.Contains("You search the storage shelves and find a janitorial pass.", p.Type("search shelves"));
			// A second search finds nothing new, with or without "the".
			Assert.Contains("but find nothing new.", p.Type("search the shelves"));
			Assert.Contains("You search the floor mop, but find nothing.", p.Type("search mop"));
			Assert.Contains("What do you want to search?", p.Type("search"));
			Assert.Contains("You pick up the janitorial pass.", p.Type("get pass"));
		}

		[Fact]
		public void ReadShowsTheWritingOfReadableThingsOnly()
		{
			Player p = new Player();
			p.Walk(Player.ToHub + "|d|n|n|e|n");

			Assert.Contains("Log Entry, Departing Alpha One", p.Type("read notebook"));
			// The mop isn't readable, so read names it.
			Assert.Contains("There is nothing to read on the floor mop.", p.Type("read mop"));
			Assert.Contains("What do you want to read?", p.Type("read"));
		}

		[Fact]
		public void ParserTakesAnyCaseAndFreeFormSpeech()
		{
			Player p = new Player();
			// A second player shares the engine instead of initializing it again.
			Player other = new Player(p.Engine);
			other.Walk("open door|go door");
			other.Beat(1);

			Assert.Contains("Live Interactive Fiction Engine", p.Type("Help"));
			Assert.Contains("You say 'Hello there, all'.", p.Type("say Hello there, all"));
			Assert.Contains("You shout 'hi all'.", p.Type("shout hi all"));
			// The other player's beat brings the shout from the next room, its speaker named
			// "you".
			Assert.Contains("you shouts 'hi all'.", other.Beat(1));
		}

		[Fact]
		public void BarePushAndSmileAtAreUnderstood()
		{
			Player p = new Player();

			Assert.Contains("What do you want to push?", p.Type("push"));
			Assert.Contains("You can't push the floor mop.", p.Type("push mop"));
			Assert.Contains("You smile at the floor mop.", p.Type("smile at mop"));
			Assert.Contains("You smile.", p.Type("smile"));
		}

		[Fact]
		public void GrammarExpandsToEveryCombinationOfItsSets()
		{
			// Each brace set with "|" gives its choices, so two sets of two give four bodies; the
			// first set changes slowest, and the second set's spaces stay as written.
			Assert.Equal(new string[] { "{a }<x>{ c }<y>", "{a }<x>{ d }<y>", "{b }<x>{ c }<y>", "{b }<x>{ d }<y>" },
				Bodies(new BaseCommand("x", "{a |b }<x>{ c | d }<y>", 1)));
			// CmdGive's grammar yields a body with and one without "the".
			Assert.Equal(new string[] { "{give }<actor>{ to }<actor>", "{give the }<actor>{ to }<actor>" }, Bodies(new CmdGive()));
			// A grammar without choices gives one body, unchanged.
			Assert.Equal(new string[] { "(speech)" }, Bodies(new BaseCommand("x", "(speech)", 1)));
		}

		private static string[] Bodies(BaseCommand command)
		{
			Rule[] rules = RuleBuilder.BuildRules(command);
			string[] bodies = new string[rules.Length];
			for (int i = 0; i < rules.Length; i++)
				bodies[i] = rules[i].Body;
			return bodies;
		}
	}
}
