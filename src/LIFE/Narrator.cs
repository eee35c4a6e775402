/*
 * Base narrator that adds each distinct gotten object's ScoreValue to Score once and leaves every
 * other story hook empty for subclasses to fill.
 */
using System;
using LIFE.Commands;
using System.Collections;

namespace LIFE
{
	public class Narrator
	{
		protected Persona mPersona;
		
		public int Score = 0;
		public int MaxScore = 160;
		
		// Track gotten objects
		private ArrayList mGotten = new ArrayList();
		
		public Narrator( Persona user )
		{
			mPersona = user;
		}
		
		public virtual void NarrateEvent( Location newLocation )
		{
		}
		
		public virtual void GetObjectEvent( Actor obj )
		{
			// Getting the same object again scores nothing, and a null is recorded but adds no
			// points.
			if( !mGotten.Contains( obj ) )
			{
				if(obj != null) Score += obj.ScoreValue;
				mGotten.Add ( obj );
			}
		}
		
		public virtual void SetKey( string key, string val )
		{
		}
		
		public virtual void HeartBeat()
		{
		}

	}
}
