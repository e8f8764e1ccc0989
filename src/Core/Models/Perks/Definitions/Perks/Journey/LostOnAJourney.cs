/*
 * Adds an agent fear offset that shrinks while the perk stays active. The offset starts at
 * agentFearOffset, and each time the delegate is read it subtracts the value Decay computes from
 * the ticks active so far. The decay settings are exposed through the IDecayablePerkDefinition
 * members, and GetModifications reports the fear-offset collection Apply writes to.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Journey
{
    [Serializable]
    public class LostOnAJourney : PerkDefinition, IDecayablePerkDefinition
    {
        public override PerkType Type => PerkType.LostOnAJourney;

        [SerializeField] private int agentFearOffset = 5;
        /// <summary>
        /// The int field is exposed as a float for the interface. With the defaults, the starting
        /// value 5 equals three steps of 5/3.
        /// </summary>
        public float StartingValue => agentFearOffset;

        [SerializeField] private int decayTimeInTicks = 480;
        
        /// <summary>
        /// 5f / 3f is a float division, giving about 1.6667.
        /// </summary>
        [SerializeField] private float decayPerTimeUnit = 5f / 3f;
        public float DecayPerTimeUnit => decayPerTimeUnit;
        public int DecayTimeInTicks => decayTimeInTicks;
        
        public override void Apply(PerkId perkId, Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // ticksActive is invoked inside the lambda, so each read uses the current active time.
            // Calling it once outside the lambda would freeze the offset at its value on
            // application.
            modifiers.Agent.Fear.FearOffsetModifications.Add(perkId, 
                () => agentFearOffset - this.Decay(ticksActive()),
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions,
                quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Fear.FearOffsetModifications;
        }
    }
}
