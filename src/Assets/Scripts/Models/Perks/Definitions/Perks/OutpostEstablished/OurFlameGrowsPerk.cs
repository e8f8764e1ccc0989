/*
 * Grants a decaying perk that lowers agent fear. Apply registers a fear offset equal to minus
 * agentFearOffset plus Decay of the ticks active. The IDecayablePerkDefinition members expose the
 * starting value, the decay per time unit and the decay time in ticks. GetModifications yields the
 * single fear offset collection.
 */
using System;
using System.Collections.Generic;

using RALVALOR.Core.Balancings;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;

using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.OutpostEstablished
{
    [Serializable]
    public class OurFlameGrowsPerk : PerkDefinition, IDecayablePerkDefinition
    {
        /// <summary>
        /// Exposed as StartingValue and negated in Apply, so with a Decay result of zero the fear
        /// offset is -20.
        /// </summary>
        [SerializeField]
        private int agentFearOffset = 20;
        
        /// <summary>
        /// Exposed as DecayTimeInTicks, with a default of 480.
        /// </summary>
        [SerializeField] 
        private int decayTimeInTicks = 480;
        
        /// <summary>
        /// Exposed as DecayPerTimeUnit, with a default of 2.
        /// </summary>
        [SerializeField] 
        private float decayPerTimeUnit = 2f;

        public float StartingValue => agentFearOffset;

        public float DecayPerTimeUnit => decayPerTimeUnit;

        public int DecayTimeInTicks => decayTimeInTicks;

        public override PerkType Type => PerkType.OurFlameGrows;

        public override void Apply(PerkId perkId,
                                   Modifiers modifiers,
                                   Func<int> ticksActive,
                                   int[] agentIdRestrictions,
                                   PhilosophyType[] philosophicalGroupRestrictions,
                                   BuildingType[] assignedBuildingRestrictions,
                                   QuadrantId[] quadrantRestrictions,
                                   FactionType[] factionRestrictions)
        {
            // ticksActive is invoked on each evaluation, so the offset tracks the perk's current
            // age. For example, a Decay result of 8 turns the default -20 into -12. The decay term
            // is added, not subtracted, so positive Decay results move the offset toward zero.
            modifiers.Agent.Fear.FearOffsetModifications
                     .Add(perkId,
                          () => - agentFearOffset + this.Decay(ticksActive.Invoke()),
                          agentIdRestrictions,
                          philosophicalGroupRestrictions,
                          assignedBuildingRestrictions,
                          quadrantRestrictions,
                          factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Fear.FearOffsetModifications;
        }
    }
}
