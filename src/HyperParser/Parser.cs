using System;
using System.Collections;
using LIFE;

namespace HyperParser
{
	/// <summary>
	/// This object will accept a string to be parsed as input.  It converts a command line
	/// string into a command with parameters.
	/// For example, when a benign and stupid user types 'chop wood with the sharp axe', the
	/// parser will convert this to the 'CmdChop' object, with the parameters 'axe' and 'wood'
	/// as extended data.  'chop', 'cut', and 'chop down' may also be aliases so that the
	/// user will seem to be able to natually code.  Parser objects can accept many rule packs
	/// and parse based upon priority between input phrases.
	/// </summary>
	internal class Parser
	{
		/// <summary>
		/// A list of rules and commands to Accept input by.  A rule-command has a regex pattern
		/// to match against, a command object 
		/// </summary>
		public ArrayList mRulePacks = new ArrayList();
		/// <summary>
		/// TotalParses rises on every call before any work; exactly one of the other two rises when
		/// Parse returns.
		/// </summary>
		public int SuccessfulParses = 0;
		public int FailedParses = 0;
		public int TotalParses = 0;

		/// <summary>
		/// Instantiate a parser with a single rule pack
		/// </summary>
		/// <param name="rulePack">The rule pack to use for this parser</param>
		public Parser(RuleGroup rulePack)
		{
			if (rulePack != null)
				CombineRules(rulePack);
		}

		/// <summary>
		/// Instantiate a parser with a two rule packs
		/// </summary>
		/// <param name="rulePack1">The rule pack to use for this parser</param>
		public Parser(RuleGroup rulePack1, RuleGroup rulePack2)
		{
			if (rulePack1 != null)
				CombineRules(rulePack1);
			if (rulePack2 != null)
				CombineRules(rulePack2);
		}

		/// <summary>
		/// Instantiate a parser with a three rule packs
		/// </summary>
		/// <param name="rulePack1">The rule pack to use for this parser</param>
		public Parser(RuleGroup rulePack1, RuleGroup rulePack2, RuleGroup rulePack3)
		{
			if (rulePack1 != null)
				CombineRules(rulePack1);
			if (rulePack2 != null)
				CombineRules(rulePack2);
			if (rulePack3 != null)
				CombineRules(rulePack3);
		}

		/// <summary>
		/// Add a rule pack to this parser instance
		/// </summary>
		/// <param name="rulePack">The rule pack to use</param>
		public void CombineRules(RuleGroup rulePack)
		{
			// RuleGroup does not override Equals, so Contains compares references: the same pack
			// added twice is kept once, and null is ignored.
			if (rulePack != null && !mRulePacks.Contains(rulePack))
				mRulePacks.Add(rulePack);
		}

		/// <summary>
		/// Remove a rule pack
		/// </summary>
		/// <param name="rulePack">The rule pack to pull</param>
		public void RemoveRules(RuleGroup rulePack)
		{
			mRulePacks.Remove(rulePack);
		}

		/// <summary>
		/// This method parses an input string, returning the highest priority command match.
		/// Rules Objects that may apply have to accept the input.
		/// </summary>
		/// <param name="input">The input string</param>
		public TokenBlock Parse(string input, Actor[] validActors)
		{
			TotalParses++;

			ArrayList results = new ArrayList();

			// Trimmed once here because rule bits test with StartsWith, so leading spaces would
			// make rules fail.
			input = input.Trim();

			// loop through all rules
			foreach (RuleGroup rg in mRulePacks)
				foreach (Rule accepting in rg)
				{
					TokenBlock midResult = accepting.Accept(input, validActors);
					if (midResult != null)
					{
						results.Add(midResult);
						// The owning group is recorded so the selection below can add its
						// PriorityModifier.
						midResult.RuleOwner = rg;
					}

				}

			if(results.Count == 0)
			{
				FailedParses++;
				return null;
			}
			// transform the result

			// the result will be a single token block if the parse succeeds.
			TokenBlock final = (TokenBlock) results[0];
			// The lowest Priority plus PriorityModifier wins; e.g. 5+0=5 beats 3+4=7. The strict <
			// keeps the earliest block on a tie, in pack order, then rule order.
			foreach(TokenBlock tb in results)
				if(tb.Priority + tb.RuleOwner.PriorityModifier < final.Priority+final.RuleOwner.PriorityModifier)
					final = tb;
			SuccessfulParses++;
			return final;
		}

	}




}
