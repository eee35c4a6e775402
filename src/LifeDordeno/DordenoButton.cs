/*
 * One of a set of cryo-room buttons. Pushing the active button opens a cryo-bed portal to its
 * target location, while pushing any other visible button disables the whole set.
 */
using LIFE.Commands;

namespace LIFE
{
	public class DordenoButton: ActorButton
	{
		/// <summary>
		/// Starts false; the narrator sets it on one randomly chosen button.
		/// </summary>
		public bool IsActive;
		
		public bool IsUsed = false;
		
		private Location mWhereTo = null;
		
		public DordenoButton( string name, string prefixName, string desc, string[] aliases, bool isVisible, bool isGettable, Location whereTo ):
			base(name, prefixName, desc, aliases, isVisible, isGettable)
		{
			IsActive = false;
			mWhereTo = whereTo;
		}
		
		public override void PushMe( Actor actor )
		{
			// Clearing IsActive after the portal is created stops a second push from adding
			// another cryo-bed portal.
			if( IsActive )
			{
				CmdInfo c = CmdInfo.GetInstance(actor, null, "You hear a hissing sound and the cryo-bed powers up, and the door opens for you.");
				actor.SendMessage(c);
				
				Location.CreatePortal( mWhereTo , "cryo-bed", new string[] {"cryo-bed","bed","chamber" }, "A cryo-bed that you can get inside.");
				IsActive = false;
			}
			else if( IsVisible )
			{
				if( !IsUsed )
				{
					// A wrong push marks every DordenoButton in this location as used and
					// inactive, so none of them can open the bed afterwards.
					foreach( Actor a in Location.Actors )
					{
					if( a is DordenoButton )
						{
							DordenoButton button = a as DordenoButton;
							button.IsActive = false;
							button.IsUsed = true;						
						}
					}
					
					CmdInfo c = CmdInfo.GetInstance(actor, null, "You hear a hissing sound as the coolant dumps and the cryo-beds turn off completely.  Oops, that was the wrong button, and your cryo bed remains closed.  Now how are you going to sleep?");
					actor.SendMessage(c);
				}
				else
				{
					CmdInfo c = CmdInfo.GetInstance(actor, null, "That's weird, the button isn't doing anything.");
					actor.SendMessage(c);					
				}
			}			
			else
			{
				CmdInfo c = CmdInfo.GetInstance(actor, null, "You see some buttons under a glass cover, but you can't reach them.");
				actor.SendMessage(c);
			}
		}
	}
}
