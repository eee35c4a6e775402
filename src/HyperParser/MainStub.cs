/*
 * Builds two actors and a rule group from three commands, wraps the group in a Parser, then parses
 * three sample phrases against those actors, each result replacing the last in works.
 */
using System;
using LIFE;
using LIFE.Commands;

namespace HyperParser
{
	class MainStub
	{

		[STAThread]

		static void ParserStubMain(string[] args)
		{

			Actor[] plActors = new Actor[] { new SimpleActor("Bob", "bob", "A guy named bob.",new string[] {}, true, false),
				new SimpleActor("Block", "block", "A wooden block.", new string[]{}, true, true) };

			// set up parser engine with a new rule
			BaseCommand[] myAttack = new BaseCommand[] {  new CmdAttack(),new CmdSay(), new CmdLook() };

			// A null owner and a priority modifier of 0 let each rule's own priority decide which
			// match Parse picks, with the lowest sum winning.
			RuleGroup Rule1 = RuleBuilder.BuildRuleGroup(myAttack, null,0);

			Parser myParse = new Parser(Rule1);

			TokenBlock works = myParse.Parse( "look at the block", plActors);

			works = myParse.Parse( "look at the fark", plActors);
			works = myParse.Parse("say to bob foo", plActors);
		}
	}
}
