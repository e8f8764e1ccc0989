/*
 * Defines a decaying perk that raises agent discontent by an offset that shrinks the longer the
 * perk has been active. The lambda given to Apply calls ticksActive() and the Decay helper on
 * every evaluation, so the value falls as ticks pass without Apply being called again.
 * StartingValue, DecayPerTimeUnit and DecayTimeInTicks expose the serialized fields to
 * IDecayablePerkDefinition.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Balancing = RALVALOR.Core.Balancings;
using Modifications = RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Quadrants;
using FactionModels = RALVALOR.Core.Models.Factions;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.BuildingPerks
{
    /// <summary>
    /// Increasing the base discontent increase over time slightly, offset decays over time.
    /// </summary>
    [Serializable]
    public class HighDiscontent : PerkDefinition, IDecayablePerkDefinition
    {
        public override PerkType Type => PerkType.HighDiscontent;

        [SerializeField]
        private int agentDiscontentOffset = 20;

        [SerializeField]
        private int decayTimeInTicks = 480;

        /// <summary>
        /// 2.857143 is about 20 / 7, so seven decay steps of this size would use up the default
        /// 20-point offset.
        /// </summary>
        [SerializeField]
        private float decayPerTimeUnit = 2.857143f;

        public float StartingValue => agentDiscontentOffset;

        public float DecayPerTimeUnit => decayPerTimeUnit;

        public int DecayTimeInTicks => decayTimeInTicks;

        public override void Apply(PerkId perkId, Balancing.Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, FactionModels.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionModels.FactionType[] factionRestrictions)
        {
            // The offset is positive, not negated, so this entry adds discontent rather than
            // removing it.
            modifiers.Agent.Discontent.Modifications.Add(perkId, () => agentDiscontentOffset - this.Decay(ticksActive()), agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Balancing.Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
        }
    }
}
