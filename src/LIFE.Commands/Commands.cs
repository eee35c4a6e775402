using System;
using System.Reflection;
using System.Windows.Forms;
namespace LIFE.Commands
{
	/// <summary>
	/// Command Pattern Base Class.  
	/// This pattern is utilized via the parser to allow for a clean decoupling 
	/// between command objects and their implementation.
	/// </summary>
	public class BaseCommand
	{
		public BaseCommand(string verbString, string grammarString, int priority)
		{
			Verb = verbString;
			Grammar = grammarString;
			Priority = priority;
		}
		#region Instance Creational functions

		/// <summary>
		/// You should implement GetInstance for every command and return a new instance initialized appropriately
		/// for the needs of your command class.
		/// </summary>
		/// <param name="actor"></param>
		/// <param name="tBlock"></param>
		/// <returns></returns>
		public virtual BaseCommand GetInstance(Actor actor, HyperParser.TokenBlock tBlock)
		{
			// CmdFactory() resolves to the runtime type, so the parser's prototype yields a fresh
			// command of the same subclass and its own fields stay untouched.
			BaseCommand tmp = CmdFactory();
			tmp.mActor = actor;
			tmp.Subject = tBlock.Subject;
			tmp.Alter = tBlock.Alter;
			// A non-string Other leaves mData null, not empty.
			tmp.mData = tBlock.Other as string;
			tmp.IsMatch = tBlock.IsMatch;
			return tmp;
		}

		/// <summary>
		/// This is used to create a command that was not instantiated from the Parser.
		/// </summary>
		/// <param name="cmdType">The type needed, should always be a type of BaseCommand.</param>
		/// <param name="actor">The Actor who will be issuing the command.</param>
		/// <param name="subject">The first Actor in the command.</param>
		/// <param name="content">A string that contains the content.</param>
		/// <returns></returns>
		public static BaseCommand GetInstance(Type cmdType, Actor actor, Actor subject, string content)
		{
			BaseCommand tmp = CmdFactory(cmdType);
			tmp.mActor = actor;			
			tmp.Subject = subject;
			tmp.mData = content;
			// Marked as matched so Execute takes its success path; Alter stays null on this path.
			tmp.IsMatch = true;
			return tmp;
		}

		/// <summary>
		/// This is used to procedurally create a command based on the passed
		/// in System.Type.  Because of this method, we are enable the Command Pattern.
		/// </summary>
		/// <param name="cmdType"></param>
		/// <returns></returns>
		protected static BaseCommand CmdFactory( Type cmdType )
		{
			// make sure we don't try to use reflection on BaseCommand, it doesn't have a parameterless constructor.
			if( cmdType == typeof( BaseCommand ) )
				return new BaseCommand("_none","_none",1);
			
			// reflection is very handy to create commands procedurally, if we don't use reflection, someone would
			// have to manually invoke CmdFactory() for each command.
			ConstructorInfo ci = cmdType.GetConstructor( new Type[]{} );
			// Every command type must have a public parameterless constructor; without one
			// GetConstructor returns null and this line throws.
			return (BaseCommand)ci.Invoke( new object[]{} );
		}
		
		/// <summary>
		/// The BaseCommand implementation of CmdFactory() just gets the command by using
		/// the this.GetType() to get its system type.
		/// </summary>
		/// <returns></returns>
		protected virtual BaseCommand CmdFactory() { return CmdFactory(this.GetType()); }
		#endregion // Instance Creational functions

		#region Public Functions

		/// <summary>
		/// Returns true if this command instance can handle the supplied
		/// raw data.  String must start with the verb.
		/// </summary>
		/// <param name="rawData"></param>
		/// <returns></returns>
		public bool CanHandle(string rawData)
		{
			// Only the lowered input is compared, so Verb must be lowercase to match at all. It is
			// a plain prefix test: "get" also accepts "getaway".
			if(rawData.ToLower().StartsWith(Verb))
				return true;
			return false;
		}

		/// <summary>
		/// This will remove the part of the string that matches the Verb
		/// of this instance after you have detected that the instance can handle the supplied
		/// data via a call to CanHandle().
		/// </summary>
		/// <param name="rawData"></param>
		/// <returns></returns>
		protected virtual string DetectAndRemoveVerb(string rawData)
		{
			// Returns the rest with leading whitespace trimmed, e.g. "Look at box" with verb
			// "look" gives "at box"; returns null when the verb is absent.
			if(rawData.ToLower().StartsWith(Verb))
				return rawData.Substring(Verb.Length).TrimStart();

			return null;
		}

		/// <summary>
		/// Carries out the command.
		/// 
		/// This is where the bulk of the game logic should be located.
		/// </summary>
		public virtual void Execute()
		{
			
		}

		/// <summary>
		/// Override this to supply different messages to different
		/// receiving clients.
		/// </summary>
		/// <param name="act"></param>
		/// <returns></returns>
		public virtual string InterpretForActor( Actor act )
		{
			// Every receiver gets the same text unless a subclass tells them apart.
			return mData;
		}
		#endregion // Public Functions

		#region Subject capture properties and access
		/// <summary>
		/// The verb that input must start with for this command to handle it.
		/// </summary>
		public string Verb;

		/// <summary>
		/// This is the grammar syntax to use to detect matches
		/// against this command.
		/// </summary>
		public string Grammar;

		protected Actor mActor = null;

		/// <summary>
		/// The first Actor in the command.
		/// </summary>
		public Actor Subject = null;

		/// <summary>
		/// The second Actor in the command.
		/// </summary>
		public Actor Alter = null;

        /// <summary>
        /// Used to store any text sent with the command.
        /// </summary>
		public string mData = "";
        
        /// <summary>
        /// A Priority Value that is used by the Command Parser to
        /// procedurally determine which command, out of all of the commands
        /// to process a set of supplied input, should be instantiated.
        /// </summary>
		public int Priority = 0;

        /// <summary>
        /// This is bool value is set to true if all capture subject captures were 
        /// successful for this command.  It is used in the Parsing Phase.
        /// </summary>
		public bool IsMatch = false;

		public Actor Actor { get { return mActor; } }
		#endregion           

        /// <summary>
        /// The result is always a plain BaseCommand carrying only Verb, Grammar, Priority and
        /// mData; actor, Subject, Alter and IsMatch keep their defaults.
        /// </summary>
        public virtual BaseCommand Clone() { return CloneFromBase(new BaseCommand(Verb,Grammar,Priority)); }
        public BaseCommand CloneFromBase(BaseCommand cmd)
        {
            cmd.Verb = Verb;
            cmd.mData = mData;
            return cmd;
        }
	
	}//end class BaseCommand

	public class CmdAbout : BaseCommand
	{
		public CmdAbout() : base("about","{about|info|help}",3)
		{
			
		}

		public override void Execute()
		{
			// Text is rebuilt on every call, so repeated use never grows it.
			mData = "You are playing 'Getting Back to Sleep' authored by Jordan Miller, 2004 for the Interactive Fiction Competition. ";
			mData += "This game is implemented on the Live Interactive Fiction Engine v1.0. ";
			mData += "Some useful commands include: 'say <text>' 'go <direction>' and 'look at <object>' ";
			mData += "Please see the readme.txt that comes with this game for more information.";
			mActor.SendMessage(this);
		}

		public override string InterpretForActor(Actor act)
		{
			return mData;
		}
	}

	public class CmdHint : BaseCommand
	{
		public CmdHint() : base("hint","{hint|help me}",4)
		{
			
		}

		public override void Execute()
		{
			switch(hintNumber)
			{
				case 0:
					mData = "Ok, so you want help.  If you are absolutely sure you want a hint, type 'hint' again.";
					break;
				case 1:
					mData = "Janitors practially live in their storage closets.";
					break;
				case 2:
					mData = "Octavian is a smart medical robot, maybe he can help you more than you think.";
					break;
				case 3:
					mData = "Bobcats get hungry too, you know.";
					break;
				case 4:
					mData = "If a tree falls in the forest, does anyone hear it?  Find out.";
					break;
				case 5:
					mData = "People lose stuff all the time in bed.";
					break;
				case 6:
					mData = "Don't be afraid to order others around.  Your life may depend on it.";
					break;
				default:
					mData = "If you need more than these hints and you've given up, please see the walkthrough for this game.";
					break;
			}
			hintNumber++;
			mActor.SendMessage(this);
		}

		public override string InterpretForActor(Actor act)
		{
			return mData;
		}

		/// <summary>
		/// Static, so one counter is shared by every actor and instance; after seven calls (0 to 6)
		/// every later call gets the default text.
		/// </summary>
		private static int hintNumber = 0;
	}

	public class CmdTell : BaseCommand
	{
		public CmdTell() : base("tell","{tell}",1)
		{
			
		}

		public override void Execute()
		{
			mData = "Just 'say' what you would like to tell them.";
			mActor.SendMessage(this);
		}
        
		public override string InterpretForActor(Actor act)
		{
			return mData;
		}
	}

	/// <summary>
	/// When an Actor invokes this command successfully, it begins
	/// an attack sequence on the victim.
	/// </summary>
	public class CmdAttackAt : BaseCommand
	{
		public CmdAttackAt() : base("attack","{attack |attack the |kill |kill the }<actor>",1)
		{
		}//end ctor

		#region Creational functions
		/// <summary>
		/// Used to create a command that was not invoked from the parser.
		/// </summary>
		/// <param name="actor"></param>
		/// <param name="subject"></param>
		/// <param name="content"></param>
		/// <returns></returns>
		public static CmdAttackAt GetInstance(Actor actor, Actor subject, string content)
		{
			return (CmdAttackAt)BaseCommand.GetInstance(typeof(CmdAttackAt), actor, subject, content);
		}
		#endregion

		public override void Execute()
		{
			Actor subject = this.Subject;
			// An unmatched parse reports an error; a matched target that is dead, invisible or not
			// attackable is ignored with no message.
			if( !this.IsMatch )
			{
				mData = "You can't attack that here.";
				mActor.SendMessage( this );
			}
			else if( !subject.IsDead && subject.IsVisible && subject.IsAttackable )
					mActor.Attacking = subject; 
		}//end Execute

		public override string InterpretForActor(Actor act)
		{
			return mData;
		}
	}//end class CmdAttackAt

	public class CmdAttack : BaseCommand
	{
		public CmdAttack() : base("attack","{attack|attack the}",2)
		{}//end ctor

		#region Creational functions
		/// <summary>
		/// Used to create a command that was not invoked from the parser.
		/// </summary>
		/// <param name="actor"></param>
		/// <param name="subject"></param>
		/// <param name="content"></param>
		/// <returns></returns>
		public static CmdAttack GetInstance(Actor actor, Actor subject, string content)
		{
			return (CmdAttack)BaseCommand.GetInstance(typeof(CmdAttack), actor, subject, content);
		}
		#endregion

		public override void Execute()
		{
			mData = "Attack what?";
			mActor.SendMessage( this );
		}//end Execute

		public override string InterpretForActor(Actor act)
		{
			return mData;
		}
	}//end class CmdAttack

	/// <summary>
	/// When an Actor invokes this command successfully, it ends
	/// an attack sequence on the victim.
	/// </summary>
	public class CmdAttackStop : BaseCommand
	{
		public CmdAttackStop() : base("stop attack","{stop attack|attack stop|stop}",3)
		{

		}//end ctor

		#region Creational functions
		/// <summary>
		/// Used to create a command that was not invoked from the parser.
		/// </summary>
		/// <param name="actor"></param>
		/// <param name="subject"></param>
		/// <param name="content"></param>
		/// <returns></returns>
		public static CmdAttackStop GetInstance(Actor actor, Actor subject, string content)
		{
			return (CmdAttackStop)BaseCommand.GetInstance(typeof(CmdAttackStop), actor, subject, content);
		}
		#endregion

		public override void Execute()
		{
			if(this.mActor.Attacking != null)
			{
				this.mData = "You stop attacking " + this.mActor.Attacking.FriendlyName + ".";
				mActor.Attacking = null;
			}
			else
				this.mData = "You are not attacking anyone!";
			this.mActor.SendMessage( this );
		}

		public override string InterpretForActor(Actor act)
		{
			return mData;
		}
	}

	/// <summary>
	/// Captures a command and actor where:
	/// <code>mActor</code> - The Actor invoking the command.
	/// <code>Subject</code> - The item one wishes to drop
	/// </summary>
	public class CmdDrop : BaseCommand
	{
		public CmdDrop() : base("drop","{drop |drop the }<actor>",1)
		{}

		public override void Execute()
		{
			Actor item = Subject;
            
			// Holding is judged by the item's Location being the inventory; the null test must
			// come first because of short-circuit evaluation.
			if(Subject == null || (Subject.Location != mActor.Inventory))
			{
				mData = "You don't have that to drop.";
				mActor.SendMessage( this );
				return;
			}

			if(item.IsGettable == false)
			{
				mData = "You can't drop the " + item.FriendlyName + ".";
				mActor.SendMessage( this );
				return;
			}
            
			// The item leaves the inventory before joining the location, so it is never held and
			// placed at once.
			mActor.RemoveFromInventory(item);
			mActor.Location.AddActor(item);
			mData = "You drop the " + item.FriendlyName + ".";
			mActor.SendMessage( this );


			// send notification to all others in the location
			CmdInfo cmdInfo;
			// Runs after the item is placed, so the loop covers everything in the location except
			// the dropper, the item included.
			foreach(Actor o in mActor.Location.Actors)
			{
				if( o != this.mActor)
				{
					cmdInfo = CmdInfo.GetInstance(mActor, null, mActor.Name + " drops the " + item.FriendlyName + ".");
					o.SendMessage( cmdInfo );
				}
			}

		}//end execute
	}//end cmdDrop
    
	/// <summary>
	/// Enables an actor to emote at another actor including themselves.
	/// 
	/// EG:   >emote
	/// 
	/// Result:
	/// 
	/// >You emote to yourself.
	/// 
	/// New emotes can be created by deriving from this class
	/// and overriding its message functions.
	/// </summary>
	public class CmdEmote : BaseCommand
	{
		public CmdEmote() : base("emote","{emote}",1)
		{}
		public CmdEmote(string verb, string grammar, int priority) : base(verb,grammar,priority) 
		{}

		protected Actor mVictim;
		protected string mDataSelf = "";
		protected string mDataVictim = "";

		public override void Execute()
		{
			if(Subject != null)
			{
				// mVictim is set only in this branch, so the victim form reaches no one when there
				// is no Subject.
				mVictim = Subject;
				mData = BuildObserverMessage(Subject);
				mDataSelf = BuildPersonalMessage(Subject);
				mDataVictim = BuildVictimMessage(Subject);
				// Every actor here, emoter and victim included, receives the same command;
				// InterpretForActor picks each one's text by role.
				foreach(Actor o in mActor.Location.Actors)
					o.SendMessage(this);
			}
			else if( mData != null && mData.Length > 0)
			{
				// mDataSelf must be built before mData is overwritten, since both wrap the typed
				// text. With "bob" both become "'bob' isn't here."; swapping the two lines would
				// wrap it twice.
				mDataSelf = "'" + mData + "' isn't here.";
				mData = "'" + mData + "' isn't here.";
				mActor.SendMessage(this);
			}
			else
			{
				mData = BuildObserverMessage(null);
				mDataSelf = BuildPersonalMessage(null);
				mDataVictim = BuildVictimMessage(null);
				foreach(Actor o in mActor.Location.Actors)
					o.SendMessage(this);
			}
		}//end execute

		public override string InterpretForActor(Actor act)
		{
			// the message that gets sent depends on the role the client Actor takes in this communication...
			if(mActor == act)
				return mDataSelf;
			else if(mVictim == act)
				return mDataVictim;

			return mData;
		}//end interpretforactor
		
		#region Action response functions

		protected virtual string BuildObserverMessage(Actor victim)
		{
			if(victim == null)
				return mActor.Name + " emotes at nobody.";
			else
				return mActor.Name + " emotes at " + victim.Name;
		}

		protected virtual string BuildPersonalMessage(Actor victim)
		{
			if(victim == null)
				return "You emote to yourself.";
			else
				return "You emote at " + victim.Name;
		}
		
		protected virtual string BuildVictimMessage(Actor victim)
		{
			if(victim == null)
				return mActor.Name + " emotes at nobody.";
			else
				return mActor.Name + " emotes at you.";
		}
		#endregion // Action response functions
	}//end emote

	#region CmdLaugh Class
	/// <summary>
	/// This is the simple emote for laugh, it only changes the strings sent to the clients.
	/// </summary>
	public class CmdLaugh : CmdEmote
	{
		public CmdLaugh() : base("laugh","{laugh}",1)
		{}

		protected override string BuildObserverMessage(Actor victim)
		{
			if(victim == null)
				return mActor.Name + " laughs.";
			else
				return mActor.Name + " points and laughs at " + victim.Name + ".";
		}

		protected override string BuildPersonalMessage(Actor victim)
		{
			if(victim == null)
				return "You laugh.";
			else
				return "You point and laugh at " + victim.Name + ".";
		}
		
		protected override string BuildVictimMessage(Actor victim)
		{
			if(victim == null)
				return mActor.Name + " laughs.";
			else
				return mActor.Name + " points and laughs at you.";
		}
	}
	#endregion // CmdLaugh Class

	#region CmdLaughAt Class
	/// <summary>
	/// This is the simple emote for laugh at, it only changes the strings sent to the clients.
	/// </summary>
	public class CmdLaughAt : CmdLaugh
	{
		/// <summary>
		/// CmdLaugh's constructor runs first, then Verb and Grammar are replaced; Priority stays 1
		/// and all message builders are inherited.
		/// </summary>
		public CmdLaughAt()
		{
			Grammar = "{laugh at |laugh at the }<actor>";
			Verb = "laugh at";
		}

	}
	#endregion // CmdLaughAt Class

	#region CmdKick Class
	/// <summary>
	/// This is the simple emote for kick, it only changes the strings sent to the clients.
	/// </summary>
	public class CmdKick : CmdEmote
	{
		public CmdKick() : base("kick","{kick}",1)
		{}

		protected override string BuildObserverMessage(Actor victim)
		{
			if(victim == null)
				return mActor.Name + " makes a kicking motion.";
			else
				return mActor.Name + " gives " + victim.Name + " a swift kick.";
		}

		protected override string BuildPersonalMessage(Actor victim)
		{
			if(victim == null)
				return "You make a kicking motion.";
			else
				return "You give " + victim.Name + " a swift kick.";
		}
		
		protected override string BuildVictimMessage(Actor victim)
		{
			if(victim == null)
				return mActor.Name + " makes a kicking motion.";
			else
				return mActor.Name + " gives you a swift kick.";
		}
	}
	#endregion // CmdKick Class

	#region CmdKickAt Class
	/// <summary>
	/// This is the simple emote for kick at, it only changes the strings sent to the clients.
	/// </summary>
	public class CmdKickAt : CmdKick
	{
		/// <summary>
		/// Runs after CmdKick's constructor; only Verb and Grammar change, messages are inherited.
		/// </summary>
		public CmdKickAt()
		{
			Grammar = "{kick |kick the }<actor>";
			Verb = "kick the";
		}

	}
	#endregion // CmdKickAt Class

	#region CmdJump Class
	/// <summary>
	/// This is the simple emote for jump, it only changes the strings sent to the clients.
	/// </summary>
	public class CmdJump : CmdEmote
	{
		public CmdJump() : base("jump","{jump}",1)
		{}

		protected override string BuildObserverMessage(Actor victim)
		{
			if(victim == null)
				return mActor.Name + " jumps up and down.";
			else
				return mActor.Name + " jumps on " + victim.Name + "'s back.";
		}

		protected override string BuildPersonalMessage(Actor victim)
		{
			if(victim == null)
				return "You jump up and down.";
			else
				return "You jump on " + victim.Name + "'s back.";
		}
		
		protected override string BuildVictimMessage(Actor victim)
		{
			if(victim == null)
				return mActor.Name + " jumps up and down.";
			else
				return mActor.Name + " jumps on your back.";
		}
	}
	#endregion // CmdJump Class

	#region CmdJumpAt Class
	/// <summary>
	/// This is the simple emote for jump at, it only changes the strings sent to the clients.
	/// </summary>
	public class CmdJumpAt : CmdJump
	{
		/// <summary>
		/// Runs after CmdJump's constructor; only Verb and Grammar change.
		/// </summary>
		public CmdJumpAt()
		{
			Grammar = "{jump |jump on }<actor>";
			Verb = "jump on";
		}

	}
	#endregion // CmdJumpAt Class

	#region CmdSob Class
	/// <summary>
	/// This is the simple emote for sob, it only changes the strings sent to the clients.
	/// </summary>
	public class CmdSob : CmdEmote
	{
		public CmdSob() : base("sob","{sob}",1)
		{}

		protected override string BuildObserverMessage(Actor victim)
		{
			if(victim == null)
				return mActor.Name + " sobs uncontrollably.";
			else
				return mActor.Name + " sobs on " + victim.Name + "'s shoulder.";
		}

		protected override string BuildPersonalMessage(Actor victim)
		{
			if(victim == null)
				return "You sob uncontrollably.";
			else
				return "You sob on " + victim.Name + "'s shoulder.";
		}
		
		protected override string BuildVictimMessage(Actor victim)
		{
			if(victim == null)
				return mActor.Name + " sobs uncontrollably.";
			else
				return mActor.Name + " sobs on your shoulder.";
		}
	}
	#endregion // CmdSob Class

	#region CmdSobAt Class
	/// <summary>
	/// This is the simple emote for sob at, it only changes the strings sent to the clients.
	/// </summary>
	public class CmdSobAt : CmdSob
	{
		/// <summary>
		/// Runs after CmdSob's constructor; only Verb and Grammar change.
		/// </summary>
		public CmdSobAt()
		{
			Grammar = "{sob |sob on }<actor>";
			Verb = "sob on";
		}

	}
	#endregion // CmdSobAt Class

	#region CmdSmile Class
	/// <summary>
	/// This is the simple emote for smile, it only changes the strings sent to the clients.
	/// </summary>
	public class CmdSmile : CmdEmote
	{
		public CmdSmile() : base("smile","{smile}",2)
		{}

		protected override string BuildObserverMessage(Actor victim)
		{
			if(victim == null)
				return mActor.Name + " smiles.";
			else
				return mActor.Name + " smiles at the " + victim.FriendlyName + ".";
		}

		protected override string BuildPersonalMessage(Actor victim)
		{
			if(victim == null)
				return "You smile.";
			else
				return "You smile at the " + victim.FriendlyName + ".";
		}
		
		protected override string BuildVictimMessage(Actor victim)
		{
			if(victim == null)
				return mActor.Name + " smiles.";
			else
				return mActor.Name + " smiles at you.";
		}
	}
	#endregion // CmdSmile Class

	#region CmdSmileAt Class
	/// <summary>
	/// This is the simple emote for smile at, it only changes the strings sent to the clients.
	/// </summary>
	public class CmdSmileAt : CmdEmote
	{
		public CmdSmileAt() : base("smile at","{smile |smile at }<actor>", 1)
		{}

		protected override string BuildObserverMessage(Actor victim)
		{
			if(victim == null)
				return mActor.Name + " smiles.";
			else
				return mActor.Name + " smiles at the " + victim.FriendlyName + ".";
		}

		protected override string BuildPersonalMessage(Actor victim)
		{
			if(victim == null)
				return "You smile.";
			else
				return "You smile at the " + victim.FriendlyName + ".";
		}
		
		protected override string BuildVictimMessage(Actor victim)
		{
			if(victim == null)
				return mActor.Name + " smiles.";
			else
				return mActor.Name + " smiles at you.";
		}
	}
	#endregion // CmdSmileAt Class

	/// <summary>
	/// Captures a command and actor where:
	/// <code>mActor</code> - The Actor invoking the command.
	/// <code>Subject</code> - The item one wishes to pick up
	/// </summary>
	public class CmdGet : BaseCommand
	{
		public CmdGet() : base("get","{get |get the |take |take the |pick up |pick up the }<actor>",1)
		{}

		public override void Execute()
		{
			if(IsMatch &&  Subject != null)
			{
				Actor item = Subject;
                string name = item.FriendlyName;
				if(item.IsGettable == false )
				{
					// A hidden ungettable thing gets a generic reply so its name is not revealed.
					if(item.IsVisible)
					{
						mData = "You can't get the " + name + ".";
						mActor.SendMessage( this );
					}
					else
					{
						mData = "You can't get that.";
						mActor.SendMessage( this );
					}
				}
				else if(mActor.Inventory.Actors.Contains(item))
				{
					mData = "You already have the " + name + ".";
					mActor.SendMessage( this );
				}
				else
				{
					// Remove from location
					mActor.Location.Actors.Remove(item);
					
					// Add to Inventory. If the addition fails because Actor can't carry, put it back
					// in its original locale.
					if(mActor.AddToInventory(item))
					{
                        mActor.OnGetObject(item);
                        // Forces visibility so an item revealed by search stays shown once carried
                        // or dropped again.
                        item.IsVisible = true;
						mData = "You pick up the " + name + ".";
						mActor.SendMessage( this );

						// send notification to all others in the location
						CmdInfo cmdInfo;
						// Runs after the item has left the location, so the item itself is not
						// notified; only the taker is skipped.
						foreach(Actor o in mActor.Location.Actors)
						{
							if( o != this.mActor)
							{
								cmdInfo = CmdInfo.GetInstance(mActor, null, mActor.Name + " takes the " + name + ".");
								o.SendMessage( cmdInfo );
							}
						}
					}//end if add to inventory
					else
					{
						mActor.Location.Actors.Add(item);
						mData = "You are carrying too much, drop something first.";
						mActor.SendMessage( this );
					}//end else it wont fit
				}
			}//end if subject == item
			else
			{
				mData = "You don't see that here.";
				mActor.SendMessage( this );
			}
		}//end execute
	}//end cmdGet

	/// <summary>
	/// This should be executed if no subject is supplied to the get command.
	/// </summary>
	public class CmdGetNone : BaseCommand
	{
		public CmdGetNone() : base("get","{get|take|pick up}",1)
		{}

		public override void Execute()
		{
			mData = "What do you want to get?";
			mActor.SendMessage( this );
		}
	}
	#region CmdGive Class
	/// <summary>
	/// Used to give an object to another Actor.
	/// </summary>
	public class CmdGive : BaseCommand
	{
		public CmdGive() : base("give","{give |give the }<actor>{ to }<actor>",1)
		{}

		public override void Execute()
		{
			Actor item = Subject;
            
			// Checks run in a fixed order: parse match, giver holds it, a receiver was named,
			// receiver is here and can receive, item is gettable.
			if(!IsMatch)
			{
				mData = "Give what to whom?";
				mActor.SendMessage( this );
				return;
			}
		
			if(Subject == null || (Subject.Location != mActor.Inventory)) 
			{
				mData = "You don't have that to give.";
				mActor.SendMessage( this );
				return;
			}

			if( Alter == null )
			{
				mData = "Give to whom?";
				mActor.SendMessage( this );
				return;
			}
		
		
			if( Alter.Location != mActor.Location || !Alter.CanReceive)
			{
				mData = "You can't give to that.";
				mActor.SendMessage( this );
				return;
			}
			
			if(item.IsGettable == false)
			{
				mData = "You can't give the " + item.FriendlyName + ".";
				mActor.SendMessage( this );
				return;
			}

			// Remove from Inventory
			mActor.RemoveFromInventory(item);
			
			// Add to New Owner's Inventory. If the addition fails because Actor can't carry, put it back
			// in its original actor.
			if(!Alter.AddToInventory(item))
			{
				// Rolls the item back to the giver, who held it a moment before, so nothing is
				// lost when the receiver cannot carry it.
				mActor.AddToInventory(item);
				mData = Alter.FriendlyName + " can't carry the " + item.FriendlyName + ".";
				mActor.SendMessage( this );
				return;
			}
            
			mData = "You give the " + item.FriendlyName + " to " + Alter.FriendlyName + ".";
			mActor.SendMessage( this );

			// send notification to all others in the location
			CmdInfo cmdInfo;
			// Only the giver is skipped, so the receiver gets this third-person notice as well.
			foreach(Actor o in mActor.Location.Actors)
			{
				if( o != this.mActor)
				{
					cmdInfo = CmdInfo.GetInstance(mActor, null, mActor.Name + " gives the " + item.FriendlyName + " to " + Alter.FriendlyName + ".");
					o.SendMessage( cmdInfo );
				}
			}
		}
	}
	#endregion // CmdGive Class
	#region CmdGo Class
	/// <summary>
	/// Captures a command and actor where:
	/// <code>mActor</code> - The Actor invoking the command.
	/// <code>Subject</code> - The exit one wishes to go through
	/// </summary>
	public class CmdGo : BaseCommand
	{
		public CmdGo(): base("go","{go |go to |go to the |go through |go through the |walk |walk to the |walk to }<actor>",1)
		{}//end ctor

		public override void Execute()
		{
			if(IsMatch)
			{
				if(Subject == null)
				{
					mData = "You can't go to that.";
					mActor.SendMessage( this );
				}
				else if(Subject is Portal)
				{
					TransitionToPortal((Portal)Subject); 
				}
				else
				{
					mData = "You can't go to that.";
					mActor.SendMessage( this );
				}
			}
			else
			{
				mData = "You can't go to that.";
				mActor.SendMessage( this );
			}
		}//end execute

		public override string InterpretForActor(Actor act)
		{
			return mData;
		}

		/// <summary>
		/// Removes an Actor from a Location and moves it to the location the specified portal connects to.
		/// </summary>
		/// <param name="whereTo"></param>
		public void TransitionToPortal(Portal whereTo)
		{
			// Remember the Actor's current location.
			Location locBefore = mActor.Location;

			// Create a new message for the actors at both locations stating the action
			BaseCommand observerMsg_leaving = CmdInfo.GetInstance(mActor, null,mActor.Name + " has left via " + whereTo.Aliases[0] + ".");
			BaseCommand observerMsg_arriving = CmdInfo.GetInstance(mActor, null,mActor.Name + " has arrived.");

			// remove them from the current location and add them to the new location
			locBefore.Actors.Remove(mActor);	
			whereTo.ConnectsTo.AddActor(mActor);

			// send notifications to all remaining actors at the previous location that the actor has left.
			foreach(Actor o in locBefore.Actors)
			{
				if( o != mActor)
					o.SendMessage(observerMsg_leaving);
			}

			// send notifications to all remaining actors at the new location that the actor has arrived.
			foreach(Actor o in mActor.Location.Actors)
			{
				if( o != mActor)
					o.SendMessage(observerMsg_arriving);
			}

			if(mActor is Persona)
				((Persona)mActor).OnArriveLocation(whereTo.ConnectsTo);
 
			// Prepare the Actor to look around at the new location
			// for a description of its surroundings.
			if(mActor.HasBeenToLocation(whereTo.ConnectsTo))
			{
				CmdQuickLook.GetInstance(mActor, null, "qlook").Execute();
			}
			else
			{
				CmdLook.GetInstance(mActor, null, "look").Execute();
			}
			mActor.VisitsLocation(whereTo.ConnectsTo);
		}//end transitionTo
	}
	#endregion // CmdGo Class

	/// <summary>
	/// This should be executed if no subject is supplied to the go command.
	/// </summary>
	public class CmdGoNone : BaseCommand
	{
		public CmdGoNone() : base("go","{go|leave}",2)
		{}//end ctor

		public override void Execute()
		{
			mData = "Where do you want to go?";
			mActor.SendMessage( this );
		}//end execute
	}

	/// <summary>
	/// Captures a command and actor where:
	/// <code>mActor</code> - The Actor invoking the command.
	/// <code>Target</code> - The Actor being hit
	/// </summary>
	public class CmdHit : BaseCommand
	{
		public Actor Target;
	
		protected string mDataSelf = "";
		protected string mDataTarget = "";
		private int Damage = 1;

		public CmdHit(): base("hit","{hit |hit the }<actor>",1)
		{}

		#region Creational functions
		/// <summary>
		/// Used to create a command that was not invoked from the parser.
		/// </summary>
		/// <param name="actor"></param>
		/// <param name="subject"></param>
		/// <param name="content"></param>
		/// <returns></returns>
		public static CmdHit GetInstance(Actor actor, Actor subject, string content)
		{
			// Target is what Execute and the message builders read, so it is copied from the
			// subject here.
			CmdHit hit = (CmdHit)BaseCommand.GetInstance(typeof(CmdHit), actor, subject, content);
			hit.Target = subject;
			return hit;
		}
		#endregion

		public override void Execute()
		{
			// A hit on a target that has left the location does nothing, not even a message.
			if(mActor.Location != Target.Location)
				return;

			Random r = new Random();
			// Next's upper bound is exclusive, so damage is 0 to DamageBase - 1; DamageBase 5
			// gives "miss" up to "hit hard". A negative DamageBase throws.
			Damage = r.Next(0,mActor.DamageBase);
			mData = BuildObserverMessage(Target);
			mDataSelf = BuildPersonalMessage(Target);
			mDataTarget = BuildTargetMessage(Target);
			// Messages go out before LifePoints drop, so observers read the blow before any effect
			// of the damage.
			foreach(Actor o in mActor.Location.Actors)
				o.SendMessage(this);

			Target.LifePoints -= Damage;
			// Clamped so health never goes below zero however large the hit.
			if(Target.LifePoints < 0)
				Target.LifePoints = 0;
		}

		public override string InterpretForActor(Actor act)
		{
			// the message that gets sent depends on the role the client Actor takes in this communication...
			if(mActor == act)
				return mDataSelf;
			else if(Target == act)
				return mDataTarget;

			return mData;
		}

		protected virtual string BuildObserverMessage(Actor victim)
		{			
			return mActor.Name + " " + InterpretDamage(Damage, victim.FriendlyName,false) + "!";
		}

		protected virtual string BuildPersonalMessage(Actor victim)
		{
			return "You " + InterpretDamage(Damage, victim.FriendlyName, true) + "!";
		}
		
		protected virtual string BuildTargetMessage(Actor victim)
		{
			return mActor.Name + " " + InterpretDamage(Damage, victim.FriendlyName, false) + "!";
		}

		protected virtual string InterpretDamage(int damage, string victim, bool IsSelf)
		{
			// "s" turns the verb into third person for observers and the target; with damage 4 an
			// observer sees "hits the troll hard", the hitter "hit the troll hard".
			string thisSelf = "s";
			if( IsSelf )
				thisSelf = "";

			if(damage == 0)
				return "miss" + thisSelf + " " + victim + " completely";
			else if(damage == 1)
				return "graze" + thisSelf + " " + victim + " lightly";
			else if(damage == 2)
				return "glance" + thisSelf + " " + victim + "";
			else if(damage == 3)
				return "hit" + thisSelf + " " + victim + "";
			else if(damage == 4)
				return "hit" + thisSelf + " " + victim + " hard";
			else if(damage == 5)
				return "hit" + thisSelf + " " + victim + " very hard";
			else if(damage == 6)
				return "pound" + thisSelf + " " + victim + "";
			else if(damage == 7)
				return "pummel" + thisSelf + " " + victim + "";
			else if(damage == 8)
				return "slam" + thisSelf + " " + victim + "";
			else if(damage == 9)
				return "whap" + thisSelf + " " + victim + "";
			else if(damage == 10)
				return "annihilate" + thisSelf + " " + victim + "";
			else if(damage == 11)
				return "blast" + thisSelf + " " + victim + "";
			else
				return "totally crush" + ( IsSelf ? "" : "es" ) + " " + victim + "";
		}
	}
	
	/// <summary>
	/// Just returns the text to the actor as "Info"
	/// </summary>
	public class CmdInfo : BaseCommand
	{
		public CmdInfo() : base("info","{info}",1)
		{}

		#region Creational functions
		/// <summary>
		/// Used to create a command that was not invoked from the parser.
		/// </summary>
		/// <param name="actor"></param>
		/// <param name="subject"></param>
		/// <param name="content"></param>
		/// <returns></returns>
		public static CmdInfo GetInstance(Actor actor, Actor subject, string content)
		{
			return (CmdInfo)BaseCommand.GetInstance(typeof(CmdInfo), actor, subject, content);
		}
		#endregion

		/// <summary>
		/// Sends the text to the actor.
		/// </summary>
		public override void Execute()
		{
			// Only the command's own actor is sent the text; other receivers are reached by
			// calling their SendMessage directly.
			mActor.SendMessage(this);
		}
        
		/// <summary>
		/// Same message gets sent on both sides.
		/// </summary>
		/// <param name="act"></param>
		/// <returns></returns>
		public override string InterpretForActor( Actor act )
		{
			return mData;
		}
	}
    #region CmdInv Class

	/// <summary>
    /// Captures a command and actor where:
    /// <code>mActor</code> - The Actor invoking the command.
    /// <code>mData</code>  - The status report sent back to the actor.
    /// </summary>
    public class CmdInv : BaseCommand
    {
        public CmdInv() : base("inv","{inventory|inv|self|health|me|score|status}",1)
        {
        }

        /// <summary>
        /// Gets some basic information about the actor: score, health and inventory.
        /// </summary>
        public override void Execute()
        {
            // Only Persona actors can run this; any other Actor fails the cast.
            Narrator narrator = ((Persona)this.mActor).Narrator;
            mData = "You have " + narrator.Score + " points out of a possible " + narrator.MaxScore + ". ";
            // LifePoints is shown directly as a percentage of full health.
            mData += "You are feeling " + mActor.LifePoints + "% of your healthy self. ";

			bool first = true;
			if(mActor.Inventory.Actors.Count == 0)
				mData += "You aren't holding anything.";
			else
			{
				for(int i=0;i<mActor.Inventory.Actors.Count;i++)
				{
					Actor o = ((Actor)mActor.Inventory.Actors[i]);
					// The holder is skipped in case it appears among its own inventory.
					if(o != mActor)
					{
						if(first)
						{
							mData += "You are holding " + o.PrefixName;
							first = false;
						}//end if first
						else
						{
							// The last index gets " and ", so a, b and c read "You are holding a,
							// b and c."
							if(i==mActor.Inventory.Actors.Count-1)
								mData += " and " + o.PrefixName;
							else
								mData += ", " + o.PrefixName;
						}//end else not first
					}
				}//end foreach
				
				if(!first)
					mData += ".";
			}
            mActor.SendMessage(this);
        }
        
        /// <summary>
        /// Same message gets sent on both sides.
        /// </summary>
        /// <param name="act"></param>
        /// <returns></returns>
        public override string InterpretForActor( Actor act )
        {
            return mData;
        }
    }
	#endregion // CmdInv Class

	#region CmdLook Class
	/// <summary>
	/// Captures a command and actor where:
	/// <code>mActor</code> - The Actor invoking the command.
	/// <code>mData</code>  - The location's name, description, visible objects and exits.
	/// </summary>
	public class CmdLook : BaseCommand
	{
		public CmdLook() : base("look","{look}",2)
		{
		}

		public CmdLook(string verb, string grammar, int priority) : base(verb,grammar,priority)
		{
		}

		#region Creational functions
		/// <summary>
		/// Used to create a command that was not invoked from the parser.
		/// </summary>
		/// <param name="actor"></param>
		/// <param name="subject"></param>
		/// <param name="content"></param>
		/// <returns></returns>
		public static CmdLook GetInstance(Actor actor, Actor subject, string content)
		{
			return (CmdLook)BaseCommand.GetInstance(typeof(CmdLook), actor, subject, content);
		}
		#endregion

		public override void Execute()
		{
			mData = mActor.Location.Name + Environment.NewLine + mActor.Location.Description;

			AddContents();

			mActor.SendMessage(this);
		}

		/// <summary>
		/// Adds the visible things other than the looker and the visible exits to mData.
		/// </summary>
		protected void AddContents()
		{
            bool first = true;
			for(int i=0;i<mActor.Location.Actors.Count;i++)
			{
				Actor o = ((Actor)mActor.Location.Actors[i]);
                
				if(o != mActor && o.IsVisible)
				{
					if(first)
					{
						mData += " You see " + o.PrefixName;
						first = false;
					}//end if first
					else
					{
						// IsLastSeen looks past invisible actors and the looker, so the list ends
						// in " and " even when hidden things follow.
						if(IsLastSeen(i))
							mData += " and " + o.PrefixName;
						else
							mData += ", " + o.PrefixName;
					}//end else
				}
			}//end foreach
			if(!first)
				mData += ".";

			// Count the number of visible exits
			int numVisPortals = 0;
			foreach(Portal p in mActor.Location.Portals)
			{
				if(p.IsVisible)
					numVisPortals++;
			}
			if(numVisPortals>0)
			{
				mData += Environment.NewLine + "Exits: ";
				foreach(Portal p in mActor.Location.Portals)
				{
					if(p.IsVisible)
						mData += p.Name + " ";
				}
			}
		}

		/// <summary>
		/// True if no visible thing other than the looker comes after the actor at index i.
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		protected bool IsLastSeen(int i)
		{
			for(int j=i+1;j<mActor.Location.Actors.Count;j++)
			{
				Actor o = ((Actor)mActor.Location.Actors[j]);
				if(o != mActor && o.IsVisible)
					return false;
			}
			return true;
		}
	}
	#endregion // CmdLook Class

	#region CmdLookAt Class
	/// <summary>
	/// Captures a command and actor where:
	/// <code>mActor</code> - The Actor invoking the command.
	/// <code>Subject</code> - The thing one wishes to look at
	/// </summary>
	public class CmdLookAt : BaseCommand
	{
		public CmdLookAt() : base("look at","{look at |look at the }<actor>",1)
		{
		}

		public override void Execute()
		{
			// An invisible subject is treated as absent so hidden things are not described.
			if(IsMatch && Subject != null && Subject.IsVisible)
				mData = Subject.Description;
			else
				mData = "You don't see that here.";
			mActor.SendMessage(this);
		}
	}
	#endregion // CmdLookAt Class

	#region CmdQuickLook Class
	/// <summary>
    /// Same as CmdLook, but it only outputs the location's short name, visible objects and exits.
	/// This is used when entering rooms automatically.
    /// </summary>
    public class CmdQuickLook : CmdLook
    {
		public CmdQuickLook() : base("qlook","{qlook |qlook at |qlook at the }<actor>",1)
        {
        }

		#region Creational functions
		/// <summary>
		/// Used to create a command that was not invoked from the parser.
		/// </summary>
		/// <param name="actor"></param>
		/// <param name="subject"></param>
		/// <param name="content"></param>
		/// <returns></returns>
		public static CmdQuickLook GetInstance(Actor actor, Actor subject, string content)
		{
			return (CmdQuickLook)BaseCommand.GetInstance(typeof(CmdQuickLook), actor, subject, content);
		}
		#endregion

		public override void Execute()
        {
			// The first alias is used as the short name; a location with none gets a fixed
			// placeholder.
			if(mActor.Location.Aliases.Length > 0)
				mData = mActor.Location.Aliases[0];
			else
				mData = "No shortname.";
            
			// Subject is ignored, so the direct call from CmdGo with a null subject still lists
			// contents and exits.
			AddContents();
			
            mActor.SendMessage(this);                        
        }
    }
	#endregion // CmdQuickLook Class

	#region CmdNull Class
	/// <summary>
    /// A command that does nothing when executed.
	/// </summary>
    public class CmdNull : BaseCommand
    {
		/// <summary>
		/// Inherits the empty Execute, so running it has no effect.
		/// </summary>
		public CmdNull() : base("null","{null}",1)
        {
        }
    }
	#endregion // CmdNull Class

	#region CmdOpen Class
	/// <summary>
	/// Captures a command and actor where:
	/// <code>mActor</code> - The Actor invoking the command.
	/// <code>Subject</code> - The door one wishes to open
	/// </summary>
	public class CmdOpen : BaseCommand
	{
		public CmdOpen() : base("open","{open |open the |open through }<actor>",1)
		{}//end ctor

		public override void Execute()
		{
			if(IsMatch)
			{
				if(Subject == null)
				{
					mData = "You can't open that.";
					mActor.SendMessage( this );
				}
				else if(Subject is Portal)
				{
					if(((Portal)Subject).Door.OpenDoor(this.Actor))
					{	
						mData = "You open the " + Subject.FriendlyName + ".";	
						mActor.SendMessage( this );
					}
				}
				else if(Subject is SimpleDoor)
				{
					if(((SimpleDoor)Subject).Door.OpenDoor(this.Actor))
					{	
						mData = "You open the " + Subject.FriendlyName + ".";	
						mActor.SendMessage( this );
					}
				}
				else
				{
					mData = "You can't go to that.";
					mActor.SendMessage( this );
				}
			}
			else
			{
				mData = "You can't go to that.";
				mActor.SendMessage( this );
			}
		}//end execute

		public override string InterpretForActor(Actor act)
		{
			return mData;
		}
	}
	#endregion // CmdOpen Class

	/// <summary>
	/// This should be executed if no subject is supplied to the open command.
	/// </summary>
	public class CmdOpenNone : BaseCommand
	{
		public CmdOpenNone() : base("open","{open}",2)
		{}//end ctor

		public override void Execute()
		{
			mData = "What do you want to open?";
			mActor.SendMessage( this );
		}//end execute
	}

	#region CmdClose Class
	/// <summary>
	/// Captures a command and actor where:
	/// <code>mActor</code> - The Actor invoking the command.
	/// <code>Subject</code> - The door one wishes to close
	/// </summary>
	public class CmdClose : BaseCommand
	{
		public CmdClose() : base("close","{close |close the |close through }<actor>",1)
		{}//end ctor

		public override void Execute()
		{
			if(IsMatch)
			{
				if(Subject == null)
				{
					mData = "You can't close that.";
					mActor.SendMessage( this );
				}
				else if(Subject is Portal)
				{
					if(((Portal)Subject).Door.CloseDoor(this.Actor))
					{	
						mData = "You close the " + Subject.FriendlyName + ".";	
						mActor.SendMessage( this );
					}
				}
				else if(Subject is SimpleDoor)
				{
					if(((SimpleDoor)Subject).Door.CloseDoor(this.Actor))
					{	
						mData = "You close the " + Subject.FriendlyName + ".";	
						mActor.SendMessage( this );
					}
				}
				else
				{
					mData = "You can't go to that.";
					mActor.SendMessage( this );
				}
			}
			else
			{
				mData = "You can't go to that.";
				mActor.SendMessage( this );
			}
		}//end execute

		public override string InterpretForActor(Actor act)
		{
			return mData;
		}
	}
	#endregion // CmdClose Class

	/// <summary>
	/// This should be executed if no subject is supplied to the close command.
	/// </summary>
	public class CmdCloseNone : BaseCommand
	{
		public CmdCloseNone() : base("close","{close}",2)
		{}//end ctor

		public override void Execute()
		{
			mData = "What do you want to close?";
			mActor.SendMessage( this );
		}//end execute
	}

	/// <summary>
	/// Captures a command and actor where:
	/// <code>mActor</code> - The Actor invoking the command.
	/// <code>Subject</code> - The button one wishes to push
	/// </summary>
	public class CmdPush : BaseCommand
	{
		public CmdPush() : base("push","{push |push the }<actor>",1)
		{}

		public override void Execute()
		{
			if(IsMatch &&  Subject != null)
			{
				Actor item = Subject;
                string name = item.FriendlyName;
				// Only ActorButton subjects respond; PushMe handles any message for a button.
				if( !(item is ActorButton) )
				{
					mData = "You can't push the " + name + ".";
					mActor.SendMessage( this );
				}//end if actor not button
				else
				{
					ActorButton button = (item as ActorButton);
					button.PushMe(mActor);
				}
			}//end if subject == item
			else
			{
				mData = "You don't see that here.";
				mActor.SendMessage( this );
			}
		}//end execute
	}//end cmdPush

	/// <summary>
	/// This should be executed if no subject is supplied to the push command.
	/// </summary>
	public class CmdPushNone : BaseCommand
	{
		public CmdPushNone() : base("push","{push}",1)
		{}

		public override void Execute()
		{
			mData = "What do you want to push?";
			mActor.SendMessage( this );
		}
	}

	#region CmdSearchFor Class
	/// <summary>
	/// Captures a command and actor where:
	/// <code>mActor</code> - The Actor invoking the command.
	/// <code>Subject</code> - The thing one wishes to search; what it hides becomes visible and gettable.
	/// </summary>
	public class CmdSearchFor : BaseCommand
	{
		public CmdSearchFor() : base("search","{search |search the |search in |search in the }<actor>",1)
		{
		}

		public override void Execute()
		{
			// An invisible subject is treated as absent, so hidden containers cannot be searched.
			if(!IsMatch || Subject == null || !Subject.IsVisible)
			{
				mData = "You don't see that here.";
			}
			else if(Subject.SearchObject == null)
			{
				mData = "You search the " + Subject.FriendlyName + ", but find nothing.";
			}
			else if(Subject.SearchObject.IsVisible)
			{
				mData = "You search the " + Subject.FriendlyName + ", but find nothing new.";
			}
			else
			{
				Actor found = Subject.SearchObject;
				// Search both reveals the object and makes it gettable, so CmdGet will accept it
				// afterwards.
				found.IsVisible = true;
				found.IsGettable = true;
				mData = "You search the " + Subject.FriendlyName + " and find " + found.PrefixName + ".";
			}
			mActor.SendMessage(this);
		}
	}
	#endregion // CmdSearchFor Class

	/// <summary>
	/// This should be executed if no subject is supplied to the search command.
	/// </summary>
	public class CmdSearch : BaseCommand
	{
		public CmdSearch() : base("search","{search}",2)
		{}

		public override void Execute()
		{
			mData = "What do you want to search?";
			mActor.SendMessage( this );
		}
	}

	#region CmdReadAt Class
	/// <summary>
	/// Captures a command and actor where:
	/// <code>mActor</code> - The Actor invoking the command.
	/// <code>Subject</code> - The thing one wishes to read
	/// </summary>
	public class CmdReadAt : BaseCommand
	{
		public CmdReadAt() : base("read","{read |read the }<actor>",1)
		{
		}

		public override void Execute()
		{
			// An invisible subject reads as absent, like look at.
			if(!IsMatch || Subject == null || !Subject.IsVisible)
				mData = "You don't see that here.";
			else if(Subject is ActorReadable)
				mData = ((ActorReadable)Subject).Text;
			else
				mData = "There is nothing to read on the " + Subject.FriendlyName + ".";
			mActor.SendMessage(this);
		}
	}
	#endregion // CmdReadAt Class

	/// <summary>
	/// This should be executed if no subject is supplied to the read command.
	/// </summary>
	public class CmdRead : BaseCommand
	{
		public CmdRead() : base("read","{read}",2)
		{}

		public override void Execute()
		{
			mData = "What do you want to read?";
			mActor.SendMessage( this );
		}
	}

	#region CmdQuit Class
	/// <summary>
    /// Tells the calling Actor how to restart or quit the game.
    /// </summary>
    public class CmdQuit : BaseCommand
    {
        public CmdQuit() : base("quit","{restart|reset|quit|exit}",1)
        {
            
        }

		public override void Execute()
		{
			mData = "To restart, close and reload the game.  To quit, use the Exit menu item.";
			mActor.SendMessage(this);
		}
        
        public override string InterpretForActor(Actor act)
        {
            return mData;
        }
    }
	#endregion // CmdQuit Class
}//end namespace LIFE.Commands
