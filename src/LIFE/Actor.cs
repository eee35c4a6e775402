/*
 * Models a game actor with a capped inventory, a queue of scheduled commands and simple combat.
 * HeartBeat drives all of it: it runs the subclass hook, takes LastHitBy as the target when none
 * is set, and queues at most one pending CmdHit against a target in the same location. It then
 * either destroys the actor once LifePoints is zero or runs the oldest queued command every
 * mExecutionRate beats. Extended commands sit in a separate list that ExtendedCanHandle searches
 * in the order they were added.
 */
using System;
using System.Collections;

namespace LIFE
{
	public class Actor : Object
	{
		public Location Inventory = new Location("Inventory", "Inside someone's inventory.");
		public int MaxInventory = 1;
		public HyperParser.RuleGroup Rules = null;
		public Actor SearchObject = null;
		public bool CanReceive = false;
		public int DamageBase = 5;
		public int ScoreValue = 0;
		protected ArrayList mScheduledCommands = null;
		protected int mHeartBeats = 0;
		protected int mExecutionRate = 10;
		public ArrayList mExtendedCommands = new ArrayList();
		public Actor Attacking = null;
		public Actor LastHitBy = null;
		public bool IsDead = false;
		public bool IsAttackable = false;
		private ArrayList mVisitedLocations = new ArrayList();

		public Actor()
		{
			Rules = new HyperParser.RuleGroup(this, 0);
			mScheduledCommands = new ArrayList();
			AddExtendedCommands();
		}

		public override void Parse(Command command, Object sender)
		{
		}

		public virtual void SendMessage(LIFE.Commands.BaseCommand command)
		{
		}

		public bool AddToInventory(Actor obj)
		{
			// With the default MaxInventory of 1, a second item is refused because Count is
			// already 1.
			if (Inventory.Actors.Count >= MaxInventory)
				return false;

			Inventory.AddActor(obj);
			obj.Location = Inventory;
			return true;
		}

		public bool RemoveFromInventory(Actor obj)
		{
			if (Inventory.Actors.Contains(obj))
			{
				Inventory.Actors.Remove(obj);
				// The removed item takes the holder's own location, so it ends up where the holder
				// stands.
				obj.Location = this.Location;
				return true;
			}
			return false;
		}

		public virtual void ScheduleCommand(LIFE.Commands.BaseCommand command)
		{
			mScheduledCommands.Add(command);
		}

		public override void HeartBeat()
		{
			mHeartBeats++;
			PrivateHeartBeat();

			if (Attacking == null && LastHitBy != null)
				HandleAttack(LastHitBy);

			if (Attacking != null && !Attacking.IsDead)
			{
				bool hitScheduled = false;
				// The scan stops a second hit from being queued while one is still waiting.
				foreach (LIFE.Commands.BaseCommand scheduled in mScheduledCommands)
					if (scheduled is LIFE.Commands.CmdHit)
						hitScheduled = true;

				if (!hitScheduled && Attacking.Location == this.Location)
				{
					LIFE.Commands.CmdHit hit = LIFE.Commands.CmdHit.GetInstance(this, Attacking, "");
					hit.Target = Attacking;
					ScheduleCommand(hit);
				}
			}

			// LifePoints starts at -1 in Object, so an actor is destroyed only when its points are
			// exactly zero. IsDead makes this happen once.
			if (LifePoints == 0 && !IsDead)
			{
				DestroySelf();
			}
			else if (mHeartBeats % mExecutionRate == 0 && mScheduledCommands.Count > 0)
			{
				// Commands run first in, first out, one per mExecutionRate beats: with the default
				// of 10, on beats 10, 20, 30 and so on.
				LIFE.Commands.BaseCommand next = (LIFE.Commands.BaseCommand)mScheduledCommands[0];
				mScheduledCommands.Remove(next);
				next.Execute();
			}
		}

		protected virtual void PrivateHeartBeat()
		{
		}

		public virtual void AddExtendedCommands()
		{
		}

		public virtual void AddExtendedCommand(LIFE.Commands.BaseCommand cmd)
		{
			mExtendedCommands.Add(cmd);
		}

		public virtual LIFE.Commands.BaseCommand ExtendedCanHandle(string rawData)
		{
			foreach (LIFE.Commands.BaseCommand cmd in mExtendedCommands)
				if (cmd.CanHandle(rawData))
					return cmd;
			return null;
		}

		public virtual void DestroySelf()
		{
			IsDead = true;
			// Other actors in the room get the third-person notice and this actor gets the
			// second-person one. Removal comes after the loop because it changes the list being
			// iterated.
			foreach (Actor actor in this.Location.Actors)
			{
				if (actor != this)
				{
					LIFE.Commands.CmdInfo info = LIFE.Commands.CmdInfo.GetInstance(this, null, FriendlyName + " has been killed.");
					actor.SendMessage(info);
				}
				else
				{
					LIFE.Commands.CmdInfo info = LIFE.Commands.CmdInfo.GetInstance(this, null, "You have been killed.");
					actor.SendMessage(info);
				}
			}
			this.Location.Actors.Remove(this);
			mScheduledCommands.Clear();
		}

		public virtual void HandleAttack(Actor attackedBy)
		{
			Attacking = attackedBy;
		}

		public virtual void VisitsLocation(Location newLocation)
		{
			if (!mVisitedLocations.Contains(newLocation))
				mVisitedLocations.Add(newLocation);
		}

		public virtual bool HasBeenToLocation(Location locationTest)
		{
			if (mVisitedLocations.Contains(locationTest))
				return true;
			return false;
		}

		public virtual void OnArriveLocation(Location newLocation)
		{
		}

		public virtual void OnSetKey(string keyName, string keyValue)
		{
		}

		public virtual void OnGetObject(Actor obj)
		{
		}
	}
}
