/*
 * Holds the designer-set base values for one agent need and exposes each as a property whose value
 * is that base passed through its own modifications object's Calculate. The constructor builds the
 * four modifications objects. Each one gets a modifier category, the need type it belongs to, the
 * property's name and a selector that reads the same property back. Instances created for
 * different needs therefore keep separate modifications that do not mix. The attributes on the
 * properties tag each value as additive, enabling or multiplicative, and say which direction
 * counts as good.
 */
using System;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Needs
{
    [Serializable]
    public class AgentNeedModifiers
    {
        /// <summary>
        /// The effective offset is the serialized needSatisfactionOffset, which defaults to 0, run
        /// through NeedSatisfactionOffsetModifications.
        /// </summary>
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int NeedSatisfactionOffset => NeedSatisfactionOffsetModifications.Calculate(needSatisfactionOffset);

        [Enabling(ModificationEffectTrend.PositiveIsGood)]
        public bool IsFullySatisfied => EnableFullSatisfactionModification.Calculate(isFullySatisfied);

        [Enabling(ModificationEffectTrend.PositiveIsGood)]
        public bool IsDisabled => DisableModification.Calculate(isDisabled);

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float NeedIncreaseIntervalMultiplier => NeedIncreaseIntervalModifications.Calculate(needIncreaseIntervalMultiplier);

        /// <summary>
        /// needType is passed to every modifications object, so the same category id in different
        /// instances stays tied to one need.
        /// </summary>
        public AgentNeedModifiers(NeedType needType)
        {
            NeedIncreaseIntervalModifications = new SinglePropertyFloatModifications<AgentNeedModifiers>(
                ModifierCategoryId.NeedIncreaseInterval,
                needType,
                nameof(NeedIncreaseIntervalMultiplier),
                m => m.NeedIncreaseIntervalMultiplier);

            NeedSatisfactionOffsetModifications = new SinglePropertyIntModifications<AgentNeedModifiers>(
                ModifierCategoryId.NeedSatisfactionOffset,
                needType,
                nameof(NeedSatisfactionOffset),
                m => m.NeedSatisfactionOffset);

            EnableFullSatisfactionModification = new BoolModifications<AgentNeedModifiers>(
                ModifierCategoryId.NeedIsFullySatisfied,
                needType,
                nameof(IsFullySatisfied),
                modifiers => modifiers.IsFullySatisfied);

            DisableModification = new BoolModifications<AgentNeedModifiers>(
                ModifierCategoryId.NeedIsDisabled,
                needType,
                nameof(IsDisabled),
                modifiers => modifiers.IsDisabled);
        }

        /// <summary>
        /// These are get-only and assigned only in the constructor, so the object built for a given
        /// need type is never swapped out later.
        /// </summary>
        public ISinglePropertyFloatModifications NeedIncreaseIntervalModifications { get; }
        public ISinglePropertyIntModifications NeedSatisfactionOffsetModifications { get; }
        public BoolModifications<AgentNeedModifiers> EnableFullSatisfactionModification { get; }
        public BoolModifications<AgentNeedModifiers> DisableModification { get; }

        [SerializeField]
        private int needSatisfactionOffset;

        [SerializeField]
        private bool isFullySatisfied;

        [SerializeField]
        private bool isDisabled;

        /// <summary>
        /// Starts at 1 rather than the default 0, which is the neutral value for a value tagged as
        /// multiplicative.
        /// </summary>
        [SerializeField]
        private float needIncreaseIntervalMultiplier = 1f;
    }
}
