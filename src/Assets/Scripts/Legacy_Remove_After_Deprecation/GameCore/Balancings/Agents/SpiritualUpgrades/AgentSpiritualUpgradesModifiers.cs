/*
 * Exposes the Twice Born spiritual upgrade as one modifiable flag. The serialized base, false by
 * default, goes through a modifications object keyed by the TwiceBorn attribute type.
 */
using System;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.SpiritualUpgrades
{
    [Serializable]
    public class AgentSpiritualUpgradesModifiers
    {
        [Header("Green")]
        [SerializeField]
        private bool twiceBornActive;

        /// <summary>
        /// Declared readonly, so once this instance has been constructed the field cannot be
        /// assigned a different modifications object.
        /// </summary>
        public readonly IBoolModifications TwiceBornActiveModifications = new BoolModifications<AgentSpiritualUpgradesModifiers>(
            AgentAttributeType.TwiceBorn,
            nameof(TwiceBornActive),
            m => m.TwiceBornActive);

        [Enabling(ModificationEffectTrend.AlwaysGood)]
        public bool TwiceBornActive => TwiceBornActiveModifications.Calculate(twiceBornActive);
    }
}
