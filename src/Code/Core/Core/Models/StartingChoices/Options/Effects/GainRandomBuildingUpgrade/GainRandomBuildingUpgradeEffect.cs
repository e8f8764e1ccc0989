/*
 * Defines a starting choice effect that unlocks random building upgrades from one tier. The
 * definition's editor-set tier and count are carried into a result, whose Apply calls the
 * inherited Effects. StartingChoiceEffects picks that many still-locked upgrades of the tier at
 * random and throws if too few are locked.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Tiers;
using UnityEngine;
using static RALVALOR.Core.Models.StartingChoices.Options.Effects.StartingChoiceEffectResultExtensions;

namespace RALVALOR.Core.Models.StartingChoices.Options.Effects.GainRandomBuildingUpgrade
{
    [Serializable]
    [SRName("Gain Random Building Upgrade")]
    public class GainRandomBuildingUpgradeEffect: IStartingChoiceEffectDefinition
    {
        [SerializeField]
        private TierId tier;

        /// <summary>
        /// Must not exceed the number of still-locked upgrades in the tier at the time of applying,
        /// or Apply throws.
        /// </summary>
        [SerializeField]
        private int count;

        public IStartingChoiceEffectResult ToResult()
        {
            return new GainRandomBuildingUpgradeEffectResult(tier, count);
        }
    }

    public class GainRandomBuildingUpgradeEffectResult: StartingChoiceEffectResult
    {
        private readonly TierId _tierId;
        private readonly int _count;

        public GainRandomBuildingUpgradeEffectResult(TierId tierId, int count)
        {
            _tierId = tierId;
            _count = count;
        }

        public override void Apply()
        {
            Effects.GainRandomBuildingUpgrade(_tierId, _count);
        }

        public override string Description => ToDescriptionLocaKey(this).Format(new { tier = _tierId.ToNameLocaKey().Localize(), count = _count });
        public override StartingChoiceEffectApplicationTiming ApplicationTiming => StartingChoiceEffectApplicationTiming.AfterMapGeneration;
    }
}
