/*
 * A Persona for the Dordeno game that replaces the plain narrator created by the base constructor
 * with a DordenoNarrator.
 */
using System;
using LIFE;
using LIFE.Commands;

namespace Dordeno
{
	public class DordenoPersona : Persona
	{
		public DordenoPersona( LIFE.Object owner, String name, World dordenoWorld ) : base(owner, name)
		{
			LifePoints = 100;
			
			DamageBase = 5;
			
			Description = "An dordeno crewman wearing a dirty jumpsuit.";
			
			Narrator = GetNarrator(dordenoWorld);
		}
		
		public Narrator GetNarrator(World dordenoWorld)
		{
			return new DordenoNarrator(this, (DordenoWorld)dordenoWorld);
		}
	}
}
