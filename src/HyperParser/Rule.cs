using System;
using System.Collections;
using LIFE;

namespace HyperParser
{
	/// <summary>
	/// This structure is a value return object.  It holds
	/// command information parsed by a token rule.
	/// </summary>
	public class TokenBlock
	{
		/// <summary>
		/// Verb is the accepting rule's command; Subject is the first actor matched and Alter the
		/// second; Other holds the free-form remainder.
		/// </summary>
		public LIFE.Commands.BaseCommand Verb;
		public LIFE.Actor Subject;
		public object Other;
		public LIFE.Actor Alter;
		/// <summary>
		/// True only when every bit of the rule consumed a real match; an unknown single word in an
		/// actor slot leaves it false.
		/// </summary>
		public bool IsMatch = false;
		public int Priority;
		public Rule AcceptRule;
		public RuleGroup RuleOwner;
	}

	/// <summary>
	/// This class is used to split a rule grammar definition into an ordered set of bits,
	/// used by the rule engine to process input strings
	/// </summary>
	public class Rule
	{
		public string Body;
		public LIFE.Commands.BaseCommand Command;
		public int Priority;

		private ArrayList mAcceptList = new ArrayList();

		/// <summary>
		/// Internal constructor of a rule for the rule walker.  This constructor is not exposed
		/// to the API because rules can be shared between parsers and a Rule generator should be
		/// used to avoid excessive dupes.
		/// </summary>
		/// <param name="ruleText">The Rule definition</param>
		/// <param name="cmd">The command to execute if we accept input for this rule</param>
		internal Rule(string ruleText, LIFE.Commands.BaseCommand cmd, int pri)
		{
			Body = ruleText;
			Command = cmd;
			Priority = pri;
			// The body is split into bits during construction, so a malformed grammar throws here
			// rather than at parse time.
			Initialize();
		}

		/// <summary>
		/// Non-static initializer for the parser.
		/// </summary>
		private void Initialize()
		{
			// Walks the body once. Bits are '{..}' (literal prefix), '<..>' (actor) and '(..)'
			// (free form); any character outside a bit, including a space between bits, throws. A
			// body with no bits yields no checks, so the rule accepts every input.
			string val = Body;

			RuleBit.BitType currentType = RuleBit.BitType.None;
			int start = 0;

			// loop through the rule body
			for(int i = 0; i < val.Length; i++)
			{
				// detect a left hand symbol
				if (val[i] == '<' || val[i] == '{' || val[i] == '(' )
				{
					switch(val[i])
					{
						case '{':
							currentType = RuleBit.BitType.MustMatch;
							break;
						case '<':
							currentType = RuleBit.BitType.Actor;
							break;
						case '(':
							currentType = RuleBit.BitType.FreeForm;
							break;
						default:
							throw new Exception("Impossible failure in parser");
					}
					start = i+1;
				}
				// detect a right hand symbol
				else
				{
					if (start > 0)
					{
						// Any of the three closers ends the current bit; its type comes from the
						// opener alone.
						if (val[i] == '>' || val[i] == '}' || val[i] == ')') // make sure we close the correct one
						{
							string s = val.Substring(start,i-start);
							RuleBit tb = new RuleBit(s,currentType);
							mAcceptList.Add(tb);

							currentType = RuleBit.BitType.None;
							start = -1;
							continue;
						}
					}
					if (currentType == RuleBit.BitType.None)
						throw new Exception("Rule has incorrect formation syntax");
				}

			}

		}


		/// <summary>
		/// Checks a string to: see if the rule group accepts it, and if so what the command 
		/// objects--if any--are to be read into.
		/// </summary>
		/// <param name="input">The input string</param>
		/// <returns>A token block for the command rule set action, or null if the rule is not applicable</returns>
		public TokenBlock Accept(string input, Actor[] validActors)
		{
			// find our token block

			TokenBlock retBlock = null;

			// find the stuff we need to process data
			LIFE.Actor part = null;
			string other = null;
			LIFE.Actor alter = null;

			// pass these to rule bits for flags
			bool IsValidSequence = true;
			bool IsFullMatch = true;

			// loop through our accept list
			foreach ( RuleBit ab in this.mAcceptList)
			{
				// the rule bit fails, so the whole rule fails
				if (!ab.Accept(input, validActors) )
				{
					// The first failing bit fails the whole rule, and null is returned.
					IsValidSequence = false;
					break;
				}
				else	// continue loop rules and update data parameters if a preparse was done
				{
					// pass flags into bits for carrying over extended data
					bool tempMatch = false;
					// Each bit consumes its part of the input and hands the remainder to the next,
					// so bit order in the grammar is the order words must appear.
					input = ab.GetExtendedInfo(input, ref part, ref alter, ref other, validActors, ref tempMatch);
					if (!tempMatch)
						IsFullMatch = false;

				}
			}

			// build a token block as the return value
			if (IsValidSequence)
			{
				retBlock = new TokenBlock();
				retBlock.Verb = this.Command;
				retBlock.Subject = part;
				retBlock.Other = other;
				retBlock.Alter = alter;
				retBlock.Priority = Priority;
				retBlock.AcceptRule = this;
				retBlock.IsMatch = IsFullMatch;
			}

			return retBlock;
		}

	}

		/// <summary>
		/// This class represents a non-ending block of words to be evaluated, i.e. 
		/// it will match tokens between it's opening and closing delimiters
		/// </summary>
	public class RuleBit
	{
			/// <summary>
			/// The parsable string itself.
			/// </summary>
		public string Bit;
		/// <summary>
		/// How a rule bit is matched against the input
		/// </summary>
		public enum BitType
		{
			/// <summary>
			/// None marks 'outside a bit' while a body is parsed; a RuleBit of type None never
			/// accepts input.
			/// </summary>
			None, MustMatch, Actor, FreeForm
		}
		/// <summary>
		/// The type of the bit 
		/// </summary>
		public BitType Type;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bit">The string to build the token on.</param>
		/// <param name="type">The identifier as to how this bit should be used</param>
		public RuleBit(string bit, BitType type)
		{
			Bit = bit;
			Type = type;
		}

		/// <summary>
		/// Method to indicate acceptance by the underlying RuleBit string.
		/// </summary>
		/// <param name="input">The input string to be matched</param>
		/// <returns>true, if the input is accepted by this Token</returns>
		public bool Accept(string input, Actor[] actors)

		{
			// test for shortcuts

			if (Type == BitType.MustMatch)
				if (input.ToLower().StartsWith(Bit))
					return true;

			// Aliases match case-insensitively as a prefix, so alias 'bob' also accepts 'bobby'.
			if (Type == BitType.Actor)
			{
				foreach(Actor a in actors)
				{
					foreach(string alias in a.Aliases)
						if (input.ToLower().StartsWith(alias.ToLower()))
							return true;
				}

				// actor didnt work, return false if we're not the last tokens
				if(input.Split(' ').GetLength(0)>1)
				{
					// Reached when no alias matched and the input holds a space: 'fark now' fails,
					// while 'fark' or an empty string falls to the branch below and is accepted.
					return false;	// if the subsequence after doesn't match, we have to fail
				}
				else
				{
					return true;	// don't bother checking
				}
			}

			if (Type == BitType.FreeForm)
			{
				if(input.Length > 0)
					return true;
			}


			return false;
		}

		/// <summary>
		/// This method digs into the body of the input string and returns only the string
		/// that is matched by this rule bit.  It pops an item off the front of the input
		/// string, and builds up the extended data in the various paramater variables.
		/// </summary>
		/// <param name="input">The input string, with the front bit popped off.</param>
		/// <param name="subject">The subject of the action if detected</param>
		/// <param name="other">The other object detected, used if |OBJECT is added to the verb rule</param>
		/// <param name="alter">The actor on the other side of a subject, i.e. 'Betty' in 'sock bob to betty'</param>
		public string GetExtendedInfo(string input, ref Actor subject, ref Actor alter, ref string other, Actor[] actors, ref bool IsFullMatch)
		{
			// if we don't accept flat out, return the input and ignore everything else
			IsFullMatch = false;
			// Re-runs Accept so the method stands on its own; on rejection the input comes back
			// unchanged with IsFullMatch false.
			if (! Accept(input, actors) )
				return input;

			// Accept lowercased only the input, so a MustMatch bit needs lowercase text: 'look at
			// the ' matches 'Look at the block' and leaves 'block'.
			if (Type == BitType.MustMatch)
			{
				IsFullMatch = true;
				return input.Substring(Bit.Length, input.Length - Bit.Length);
			}

			if (Type == BitType.Actor)
			{
				// The first actor in array order with a matching alias wins; the first actor a
				// rule meets fills subject, any later one fills alter.
				foreach(Actor a in actors)
				{
					foreach(string alias in a.Aliases)
						if( input.ToLower().StartsWith(alias.ToLower() ))
						{
							if (subject != null)
								alter = a;
							else
								subject = a;
							
							IsFullMatch = true;
							// Only the alias is cut, so a space after it stays at the front of the
							// remainder: 'bob foo' leaves ' foo'.
							return input.Substring(alias.Length, input.Length - alias.Length);
						}
				}
				if (subject != null)	// set data to null and consume a single word
					alter = null;
				else
					subject = null;
				int idx = input.IndexOf(" ",0)+1;	// pop off the first word
				// Accept only lets this path through when the input has no space, so idx becomes
				// Length and the remainder is empty: 'fark' gives "".
				if (idx == 0)				// no spaces, must be all actor
					idx = input.Length;
				return input.Substring(0, input.Length - idx);
			}


			if (Type == BitType.FreeForm)
			{
				// Takes the whole remainder, so any bit after a free-form bit sees only empty
				// input.
				other = input;
				IsFullMatch = true;

				return "";		//must be at the end of a string if this 'grammar' is correct
			}

			// default
			return input;
		}
	}

	/// <summary>
	/// This class translates a Command.Rules object into a compiled set of
	/// bits for the rule walker to manufacturer and recognize.
	/// A Rules instance defines a single rule, but it needs information from
	/// several assisting components to get the job done.  For example, the Plural field
	/// tells the Rule builder to expand the rule with the command internally named
	/// in some syntax such as ^synonyms as well as all plural forms of the verb in
	/// the original rule (i.e. ^PlurVerbs).  The VariableName makes these definitions symbolically
	/// meaningful always.  The Body field is what is applied via the engine that might
	/// make use of plurvars and synonyms.
	/// </summary>
	public class RuleBuilder
	{
		/// <summary>
		/// Private constructor because this is all static
		/// </summary>
		private RuleBuilder()
		{
		}

		/// <summary>
		/// This is a convenience method for BuildRules(Commands, string, string)
		/// </summary>
		/// <param name="tokenPairs">A set of Command to Rule definitions</param>
		/// <param name="owner">The rule owner or null</param>
		/// <param name="priority">The priority modifier to use for this rule</param>
		/// <returns>A compiled rule pack</returns>
		public static RuleGroup BuildRuleGroup(LIFE.Commands.BaseCommand[] tokenPairs, object owner, int priority)
		{
			return new RuleGroup(BuildRules(tokenPairs), owner, priority);
		}


		/// <summary>
		/// This command parses the tokenPairs object, converting all rules into
		/// legal accept directives for the decision driven parser.
		/// </summary>
		/// <param name="tokenPairs">The list of command-to-rule pairs</param>
		/// <returns>A rule pack</returns>
		public static Rule[] BuildRules(params LIFE.Commands.BaseCommand[] tokenPairs)
		{

			ArrayList _RuleList = new ArrayList();

			string[] final;

			for(int i = 0; i < tokenPairs.Length; i++)
			{
				final = ExpandText(tokenPairs[i].Grammar);

				foreach( string s in final)
				{
					// One Rule is built per expanded string, each carrying its command's Priority;
					// rule order follows the command array.
					Rule r = new Rule(s, tokenPairs[i], tokenPairs[i].Priority);
					_RuleList.Add(r);
				}
			}

			Rule[] retVal = new Rule[_RuleList.Count];
			_RuleList.CopyTo(retVal, 0);
			return retVal;
		}


		/// <summary>
		/// Expand an array of strings based upon a replacement syntax
		/// </summary>
		/// <param name="textList">The input grammars</param>
		private static string[] ExpandText(string[] textList)
		{
			ArrayList smaller = new ArrayList();
			foreach(string text in textList)
			{
				string[] seek = ExpandText (text);
				foreach(string s in seek)
					smaller.Add(s);
			}

			string[] results = new string[smaller.Count];
			smaller.CopyTo(results,0);
			return results;

		}

		/// <summary>
		/// This method acccepts a string like 'say {one|two} [based] on less knowledge'
		/// and expands it to an unorder list to 'say one [based] on less knowledge', 'say two [based] on less knowledge'
		/// </summary>
		/// <param name="text">The input grammar</param>
		/// <returns>A set of output strings satisfying 'or' criteria.</returns>
		private static string[] ExpandText(string text)
		{
			// Only the first '{..}' set is split here; everything after it is expanded by
			// recursion. Braces are kept, so 'say {one|two} on' yields 'say {one} on' and 'say
			// {two} on', each choice remaining a MustMatch bit. Two sets of two choices give four
			// strings.
			string tok = "{";
			int start = 0, pos;

			ArrayList vals = new ArrayList();

			// look for the opening delimiter in and or clause
			pos = text.IndexOf(tok, start);

			// a grammar without a set is a rule as it stands
			if (pos < 0)
				return new string[] { text };

			// see if we find a set
			while ( pos >= 0 )
			{
				// find closing delim
				start = text.IndexOf("}", pos);

				if (start < 0)
					throw new Exception("Malformed OR clause");

				// pull the in between stuff
				string parse = text.Substring(pos+1, start - pos-1);

				// parse the in between stuff
				string[] results = parse.Split('|');

				// Empty choices are dropped: '{a||b}' gives two strings, and a set with no
				// non-empty choice drops the whole grammar.
				for (int i=0;i<results.Length;i++)
					if (results[i].Length > 0)
					{

						// put this choice in the set, followed by each expansion of the sets after it
						foreach(string rest in ExpandText(text.Substring(start+1)))
						{
							string repl = text.Substring(0, pos) + "{"+results[i]+"}" + rest;

							//  add the new string to our new work set
							vals.Add(repl);
						}
					}
				
				// the sets after this one were expanded with it
				pos = -1;

				
			}

			// copy our cachenewly minted strings back out and return
			string[] retVal = new string[vals.Count];
			vals.CopyTo(retVal,0);
			return retVal;
		}
	}


	/// <summary>
	/// This class is a container to hold a rulebook and priority for an individual thread's parser
	/// A rule pack may include rules that lead only to 'say' commands, for example.
	/// </summary>
	public class RuleGroup : ICollection
	{
		// the owner field allows someone to know what to mark dirty when new rules are added
		private object mRulesOwner;

		// all the rules in this rule pack
		private ArrayList mRules = new ArrayList();

		// the priority modifier for hits that come out of this rule pack
		public int PriorityModifier = 0;

		/// <summary>
		/// Instantiate a rule group
		/// </summary>
		/// <param name="rules">An initial set of rules to add to the group</param>
		/// <param name="rulesOwner">The owner of this rule group</param>
		/// <param name="priorityModifier">The priority modifier for successful matches on this group</param>
		public RuleGroup( Rule[] rules, object rulesOwner, int priorityModifier)
		{
			// Rule order is kept; Parser tries rules in this order, which settles ties in combined
			// priority.
			foreach( Rule r in rules)
				mRules.Add(r);
			mRulesOwner = rulesOwner;
			PriorityModifier = priorityModifier;
		}

		/// <summary>
		/// Instantiate a rule group
		/// </summary>
		/// <param name="rulesOwner">The owner of this rule group</param>
		/// <param name="priorityModifier">The priority modifier for successful matches on this
		/// rule group</param>
		public RuleGroup( object rulesOwner, int priorityModifier)
		{
			mRulesOwner = rulesOwner;
			PriorityModifier = priorityModifier;
		}

		/// <summary>
		/// Add a set of rules to the group
		/// </summary>
		/// <param name="rules">The rules to add</param>
		public void Add( Rule[] rules)
		{
			foreach(Rule r in rules)
				mRules.Add(r);
		}

		/// <summary>
		/// The rules owner
		/// </summary>
		public object RulesOwner
		{
			get
			{
				return mRulesOwner;
			}
		}


		#region ICollection Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return mRules.GetEnumerator();
		}

		public void CopyTo(System.Array array, int index)
		{
			mRules.CopyTo(array,index);
		}

		public int Count
		{
			get
			{
				return mRules.Count;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return mRules.IsSynchronized;
			}
		}

		public object SyncRoot
		{
			get
			{
				return mRules.SyncRoot;
			}
		}

		public Rule this[int index]
		{
			get
			{
				return (Rule)mRules[index];
			}
		}
		#endregion
	}


}
