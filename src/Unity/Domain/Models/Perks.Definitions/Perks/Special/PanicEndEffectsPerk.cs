using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents.Variations;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Special
{
    /// <summary>
    /// Hidden, timed perk that lowers discontent and offsets the panic threshold downward for
    /// durationInTicks ticks. Apply registers both modifications under the perk id with identical
    /// restrictions. GetModifications yields the two collections in the same order.
    /// </summary>
    [Serializable]
    public class PanicEndEffectsPerk : PerkDefinition, ITimeablePerkDefinition, IHiddenPerk
    {
        /// <summary>
        /// Returned unchanged by TimeInTicks. The default of 4800 ticks is ten times the 480-tick
        /// default of RiotingPerk.
        /// </summary>
        [SerializeField]
        private int durationInTicks = 4800;

        /// <summary>
        /// Stored positive and negated in Apply, so the default of 5 becomes a -5 offset on the
        /// panic threshold.
        /// </summary>
        [SerializeField]
        private float panicThresholdReduction = 5f;

        /// <summary>
        /// Also negated in Apply, which gives -30 on discontent by default. A negative value here
        /// would raise discontent.
        /// </summary>
        [SerializeField]
        private float discontentReduction = 30;

        public override PerkType Type => PerkType.PanicEndEffects;

        public override void Apply(PerkId perkId, Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            modifiers.Agent.Discontent.Modifications.Add(perkId,
                () => -discontentReduction, agentIdRestrictions, 
                philosophicalGroupRestrictions, assignedBuildingRestrictions,
                quadrantRestrictions, factionRestrictions);
            modifiers.Panic.ThresholdOffsetModifications.Add(perkId,
                () => -panicThresholdReduction, agentIdRestrictions, 
                philosophicalGroupRestrictions, assignedBuildingRestrictions,
                quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
            yield return modifiers.Panic.ThresholdOffsetModifications;
        }

        public int TimeInTicks => durationInTicks;

    }
}
