/*
 * Drives the Dordeno story for one persona: one-time arrival messages, a timed countdown to the
 * ship's destruction, and scoring of the milestones reported through SetKey. NarrateEvent reacts
 * to the locations the persona enters, and HeartBeat advances the countdown. SetKey sets the
 * memory-stick and crystal flags, which decide whether reaching FinishLocation ends in success or
 * death. Using the memory stick stops the countdown, and both flags are needed before the "cryo"
 * key moves the persona to SuccessLocation.
 */
using System;
using LIFE;
using LIFE.Commands;

namespace Dordeno 
{
	public class DordenoNarrator : Narrator
	{
		private DordenoWorld mWorld = null;
		
		/// <summary>
		/// One-time flags, so the opening message and the central-hub message each play only on the
		/// first arrival.
		/// </summary>
		private bool bStart = true;
		
		private bool bCentral = true;

		/// <summary>
		/// Countdown stage: values 0 through 4 select the five announcements, and any higher value
		/// triggers the explosion.
		/// </summary>
		private int BeatState = 0;

		/// <summary>
		/// Earliest wall-clock time at which the next announcement may fire; the first one waits at
		/// least 20 seconds after construction.
		/// </summary>
		private DateTime StartBeat = System.DateTime.Now + TimeSpan.FromSeconds(20);
		
		private bool fMemoryStick = false;
		
		private bool fCryoCrystal = false;
		
		/// <summary>
		/// Enables the countdown; it is cleared once the memory stick is used or the ship has
		/// exploded.
		/// </summary>
		private bool bNarrator = true;
		
		public DordenoNarrator( LIFE.Persona thisPersona, DordenoWorld world ):
			base(thisPersona)
		{
			mWorld = world;
		}
		
		public override void NarrateEvent( LIFE.Location newLocation )
		{
			if( newLocation == mWorld.StartingLocation && bStart)
			{
			CmdInfo c = CmdInfo.GetInstance(mPersona, null, "Welcome to Getting Back To Sleep.  Please read the readme.txt file if you have not already, or type Help.");
			mPersona.SendMessage(c);			

			CmdInfo d = CmdInfo.GetInstance(mPersona, null, "You wake up with a throbbing headache, and a sore back.  Opening your eyes, you see a mop in front of you.  In fact, you're sitting on the cold, hard floor of a closet that smells like chemicals.  Around the shut closet door, the bright light sneaking through the crack bothers your eyes.");
			mPersona.SendMessage(d);
			
			bStart = false;
			}
			else if( newLocation == mWorld.locationCentralHub && bCentral)
			{
				CmdInfo c = CmdInfo.GetInstance(mPersona, null, "Memories of how you crawled from the Medical Lab to the Service Bay flood into your mind... Were you in cryo-sleep?");
				mPersona.SendMessage(c);
				
				bCentral = false;

			}

			// Reached through Persona.DestroySelf, which moves the persona to NetherLocation and
			// raises OnArriveLocation, so a death by that route reports the final score.
			if( newLocation == mWorld.NetherLocation )
			{
				string ss = "Your existence in this world has, unfortunately, come to an abrupt end and the Dordeno is doomed. ";
				ss += "You have earned " + Score + " of a possible " + MaxScore + " points. ";

				CmdInfo c = CmdInfo.GetInstance(mPersona, null, ss);
				mPersona.SendMessage(c);
			}
			
			if( newLocation == mWorld.FinishLocation)
			{
				// Success needs both the memory stick and the crystal. SetKey("cryo") then moves
				// the persona to SuccessLocation and calls back into NarrateEvent for the
				// congratulations. Otherwise only LifePoints is set to zero, with no move to
				// NetherLocation, and the countdown stops because it requires LifePoints above
				// zero.
				if (fMemoryStick && fCryoCrystal)
				{
					SetKey("cryo", "true");	
				}
				else
				{
					string ss = "You climb into the cryo-bed and attach the life monitors, push the switches and wait. As the ice cold freeze covers your body, beginning with your toes, you realize you did not change the heading of the Dordeno!  In the time that follows, you are incinerated with the rest of the ship as it plunges into the star.  Ooops.";
					CmdInfo c = CmdInfo.GetInstance(mPersona, null, ss );
					mPersona.SendMessage(c);

					mPersona.LifePoints = 0;
				}
			}
			
			if( newLocation == mWorld.SuccessLocation )
			{
				string ss = "CONGRATULATIONS!!!  You have earned " + Score + " of a possible " + MaxScore + " points. ";
				// Any Score of at least MaxScore gets the best-score text.
				if( Score < MaxScore )
					ss += "You may have missed something in your adventure and did not get full points.  Try again for the full score!";
				else
					ss += "You have obtained the best possible score!  Kudos to you!";

				CmdInfo c = CmdInfo.GetInstance(mPersona, null, ss);
				mPersona.SendMessage(c);
				
				ss = "You have won.";
				c = CmdInfo.GetInstance(mPersona, null, ss);
				mPersona.SendMessage(c);
			}

		}
		
		public override void HeartBeat()
		{
			// The countdown runs only on every 50th beat, and only while the memory stick is
			// unused, the narrator is enabled, the persona is alive and StartBeat has passed. Each
			// delay is therefore a minimum that stretches until the next beat that is a multiple
			// of 50.
			if( mWorld.BeatCount % 50 == 0 && !fMemoryStick && bNarrator && mPersona.LifePoints > 0 && System.DateTime.Now >= StartBeat)
			{
				// Stages 0 to 4 each make an announcement, set the next delay (20, 5, 4 and 1
				// minutes, then 30 seconds) and advance. For example, at least 20+5+4+1+0.5 = 30.5
				// minutes pass between the first announcement and the explosion.
				switch( BeatState )
				{
					case 0:
					{
						CmdInfo c = CmdInfo.GetInstance(mPersona, null, "The ship's intercom comes to life with the voice of a woman: 'Your attention please!  The Dordeno will collide with an unknown object in precisely thirty minutes.  Please evacuate the ship using the nearest escape pod.  Thank you and enjoy your day.'");
						mPersona.SendMessage(c);
						
						c = CmdInfo.GetInstance(mPersona, null, "Escape pod? Collision? Memories of the ship and her crew slowly pour back into your mind like ice water.  You had just left Alpha One, although you wonder where the ship could be now.");
						mPersona.SendMessage(c);
						
						StartBeat = System.DateTime.Now + new TimeSpan(0,0, 20, 0, 0);
						BeatState++;
					}
					break;
					
					case 1:
					{
						CmdInfo c = CmdInfo.GetInstance(mPersona, null, "The ship's intercom comes to life again: 'Your attention please!  The Dordeno will collide with an unknown object in precisely ten minutes.  Please evacuate the ship using the nearest escape pod.  Thank you and enjoy your day.'");
						mPersona.SendMessage(c);

						c = CmdInfo.GetInstance(mPersona, null, "Ten minutes.  Plenty of time.");
						mPersona.SendMessage(c);

						StartBeat = System.DateTime.Now + new TimeSpan(0,0, 5, 0, 0);
						BeatState++;
					}
					break;
						
					case 2:
					{
						CmdInfo c = CmdInfo.GetInstance(mPersona, null, "The ship's intercom comes to life again: 'Your attention please!  The Dordeno will collide with an unknown object in five minutes.  Please evacuate the ship using the nearest escape pod.  Thank you and enjoy your day.'");
						mPersona.SendMessage(c);

						c = CmdInfo.GetInstance(mPersona, null, "Sweat forms on your brow as you think about the short time left.  You had better hurry!");
						mPersona.SendMessage(c);
						
						StartBeat = System.DateTime.Now + new TimeSpan(0,0, 4, 0, 0);
						BeatState++;
					}
					break;
					
					case 3:
					{
						CmdInfo c = CmdInfo.GetInstance(mPersona, null, "The ship's intercom comes to life again: 'Your attention please.  The Dordeno will collide in one minute.  Please evacuate the ship using the nearest escape pod.  Thank you and enjoy your day.'");
						mPersona.SendMessage(c);

						c = CmdInfo.GetInstance(mPersona, null, "Hm, only one minute?  How far is it to the cryo-sleep beds?");
						mPersona.SendMessage(c);
						
						StartBeat = System.DateTime.Now + new TimeSpan(0, 0, 1, 0, 0);
						BeatState++;
					}
					break;
					
					case 4:
					{
						CmdInfo c = CmdInfo.GetInstance(mPersona, null, "The ship's intercom comes to life again: 'Your attention please.  The Dordeno is in extreme danger;  please evacuate the ship using the nearest escape pod.  Thank you and enjoy your day.'");
						mPersona.SendMessage(c);

						c = CmdInfo.GetInstance(mPersona, null, "Arg!  It doesn't look like you're going to make it.");
						mPersona.SendMessage(c);
						
						StartBeat = System.DateTime.Now + new TimeSpan(0, 0, 0, 30, 0);
						BeatState++;
					}
					break;
					
					// Kills the persona through DestroySelf, which moves it to NetherLocation and
					// triggers the death-score message; clearing bNarrator keeps this from
					// repeating.
					default:
					{
						string bigBoom = "You hear a thunderous explosion, and see the walls of the ship before you turn red, then yellow, and finally white as the heat of the star begins to melt the ship into slag.  Your panic is useless as the heat increases. ";
						bigBoom += "You were not fast enough to divert the ship from it's deadly course.  You cover your eyes in horror as the blinding inferno consumes your body. ";
						
						CmdInfo c = CmdInfo.GetInstance(mPersona, null, bigBoom);
						mPersona.SendMessage(c);
						
						mPersona.LifePoints = 0;
						mPersona.DestroySelf();
						
						bNarrator = false;
					}					
					break;
				}
			}
			
		}
		
		public override void SetKey( string name, string val )
		{
			if( name == "memory stick" && val == "true" )
			{
				string ss = "You feel a jolt as the engine computer runs the commands on the memory stick.  Watching the monitor in front of you shows that you have saved the Dordeno from destruction in the belly of a star!  Now you just need to get back to sleep in the Cryo chamber, and you might just survive this.";
				// This branch has no one-time flag, so it adds 38 on every call. Clearing
				// bNarrator ends the countdown.
				Score += 38;
				
				CmdInfo c = CmdInfo.GetInstance(mPersona, null, ss);
				mPersona.SendMessage(c);
				
				fMemoryStick = true;
				bNarrator = false;
				
				mWorld.mEngineDesc.Description = "This control panel controls engine function.  It has a memory stick reader for taking commands, but now that you have diverted the ship, it is of little interest to you.";
				mWorld.mStarView.Description = "You see a visualization of the star sliding off to the right as the Dordeno changes course for home and away from doom.  Whew!";
			}
			if( name == "cryogenic crystal" && val == "true" )
			{
				// fCryoCrystal makes the reward and the button setup happen only once; later uses
				// just get the hurry message.
				if (!fCryoCrystal)
				{
					string ss = "";
					DordenoButton activeButton = null;
					Random randomNum = new Random();
					// Random.Next(1, 4) excludes 4, so this picks 1, 2 or 3: the position, in
					// ButtonRoom's actor order, of the button to activate. For example, with 2 the
					// first button drops the count to 1 and the second drops it to 0 and becomes
					// active, while later buttons go negative and are never chosen. Every button
					// is made visible either way. The room must hold at least as many buttons as
					// the drawn number so that one is chosen.
					int possibilityNum = randomNum.Next(1, 4);
					foreach( Actor a in mWorld.ButtonRoom.Actors )
					{
						if( a is DordenoButton )
						{
							DordenoButton button = a as DordenoButton;
							button.IsVisible = true;
							possibilityNum--;
							if (possibilityNum == 0)
								activeButton = button;								
						}
					}
					string buttonFName = activeButton.FriendlyName;
					activeButton.IsActive = true;
							
					ss = "The status indicators of the cryo-beds briefly blink as you use the key.  The display flashes 'use the " + buttonFName + "'.  Perhaps you should get to the cryo-sleep room quickly!";
					Score += 18;
					
					CmdInfo c = CmdInfo.GetInstance(mPersona, null, ss);
					mPersona.SendMessage(c);
					
					fCryoCrystal = true;
				}
				else
				{
					CmdInfo c = CmdInfo.GetInstance(mPersona, null, "That doesn't seem to do much now.  Hurry to the cryo Room.");
					mPersona.SendMessage(c);
					
				}
			}
			if( name == "cryo" && val == "true" )
			{
				// The 10 points are added before NarrateEvent runs, so the congratulations include
				// them. The persona is moved straight from its current location to
				// SuccessLocation, without a portal.
				string ss = "You climb into the cryo-bed and attach the life monitors.  The frosty cold touches your skin as you sit and wait for the glass to close.  When it finally does, you have a calm feeling, knowing that when you wake up you'll be back at New Earth.";
				Score += 10;
				
				CmdInfo c = CmdInfo.GetInstance(mPersona, null, ss);
				mPersona.SendMessage(c);
				
				mPersona.Location.RemoveActor(mPersona);
				mPersona.Location.World.SuccessLocation.AddActor(mPersona);
				
				NarrateEvent( mPersona.Location.World.SuccessLocation );
			}
		}
	}
}
