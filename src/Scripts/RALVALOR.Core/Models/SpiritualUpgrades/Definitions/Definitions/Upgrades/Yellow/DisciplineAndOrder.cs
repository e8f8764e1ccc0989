/*
 * Shifts agent discontent by employment state, lowering it for employed agents and raising it for
 * unemployed ones. Both entries share this upgrade's type as their key.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Agents;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Yellow
{
    [Serializable]
    public class DisciplineAndOrder : SpiritualUpgradeDefinition
    {
        /// <summary>
        /// With these defaults an employed agent gets -25 discontent and an unemployed agent +25.
        /// </summary>
        [SerializeField] private int employedAgentDiscontentOffset = -25;
        [SerializeField] private int unemployedAgentDiscontentOffset = 25;

        public override SpiritualUpgradeType Type => SpiritualUpgradeType.DisciplineAndOrder;

        public override void Apply(Modifiers modifiers)
        {
            // Two separate AddEmployment calls register the two cases under one key, told apart by
            // the employment type argument.
            modifiers.Agent.Discontent.Modifications.AddEmployment(
                Type,
                () => employedAgentDiscontentOffset,
                AgentEmploymentType.Employed
            );
            modifiers.Agent.Discontent.Modifications.AddEmployment(
                Type,
                () => unemployedAgentDiscontentOffset,
                AgentEmploymentType.Unemployed
            );
        }

        /// <summary>
        /// One collection covers both entries that Apply added.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
        }
    }
}
