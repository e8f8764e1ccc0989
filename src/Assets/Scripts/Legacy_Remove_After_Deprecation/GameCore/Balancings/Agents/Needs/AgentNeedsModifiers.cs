/*
 * Bundles one AgentNeedModifiers per need type, each built with its matching NeedType. It adds one
 * agent-wide modifiable flag for the insane perk. IsNeedDisabled lets callers ask by enum instead
 * of picking the per-need property themselves. Each effective value is computed on read through
 * its modifications object rather than stored.
 */
using System;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;
using RALVALOR.Core.Balancings.Attributes;

namespace RALVALOR.Core.Balancings.Agents.Needs
{
    [Serializable]
    public class AgentNeedsModifiers
    {
        [SerializeField]
        private AgentNeedModifiers sleep = new AgentNeedModifiers(NeedType.Sleep);

        [SerializeField]
        private AgentNeedModifiers food = new AgentNeedModifiers(NeedType.Food);

        [SerializeField]
        private AgentNeedModifiers social = new AgentNeedModifiers(NeedType.Social);

        [SerializeField]
        private AgentNeedModifiers spiritual = new AgentNeedModifiers(NeedType.Spiritual);

        /// <summary>
        /// Base value for ApplyInsanePerk before modifications; false unless set in the inspector.
        /// </summary>
        [SerializeField]
        private bool applyInsanePerk;

        /// <summary>
        /// Unlike the per-need modifications, this one is built without a need type because it
        /// applies to the agent as a whole.
        /// </summary>
        public IBoolModifications ApplyInsanePerkModification = new BoolModifications<AgentNeedsModifiers>(
            ModifierCategoryId.ApplyInsanePerk,
            nameof(ApplyInsanePerk),
            modifiers => modifiers.ApplyInsanePerk);

        public AgentNeedModifiers Sleep => sleep;
        public AgentNeedModifiers Food => food;
        public AgentNeedModifiers Social => social;
        public AgentNeedModifiers Spiritual => spiritual;

        /// <summary>
        /// Maps the enum to the matching per-need object and returns its modified IsDisabled. Any
        /// value besides these four throws ArgumentOutOfRangeException, so a new NeedType needs a
        /// case added here.
        /// </summary>
        public bool IsNeedDisabled(NeedType needType) => needType switch
        {
            NeedType.Sleep => sleep.IsDisabled,
            NeedType.Food => food.IsDisabled,
            NeedType.Social => social.IsDisabled,
            NeedType.Spiritual => spiritual.IsDisabled,
            _ => throw new ArgumentOutOfRangeException(nameof(needType), needType, null),
        };

        [Enabling(ModificationEffectTrend.PositiveIsGood)]
        public bool ApplyInsanePerk => ApplyInsanePerkModification.Calculate(applyInsanePerk);
    }
}
