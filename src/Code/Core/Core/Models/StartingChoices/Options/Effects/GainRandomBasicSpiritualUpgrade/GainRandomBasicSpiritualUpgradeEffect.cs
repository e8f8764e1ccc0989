/*
 * Defines a starting choice effect that unlocks a number of random basic spiritual upgrades. The
 * editor-set count is carried into a result whose Apply calls the inherited Effects. In
 * StartingChoiceEffects this picks one random enabled tree and force-unlocks that many of its
 * basic upgrades, throwing if the tree has fewer.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Localization;
using UnityEngine;
using static RALVALOR.Core.Models.StartingChoices.Options.Effects.StartingChoiceEffectResultExtensions;

namespace RALVALOR.Core.Models.StartingChoices.Options.Effects.GainRandomBasicSpiritualUpgrade
{
    [Serializable]
    [SRName("Gain Random Basic Spiritual Upgrade")]
    public class GainRandomBasicSpiritualUpgradeEffect: IStartingChoiceEffectDefinition
    {
        [SerializeField]
        private int count;

        public IStartingChoiceEffectResult ToResult()
        {
            return new GainRandomBasicSpiritualUpgradeEffectResult(count);
        }
    }

    public class GainRandomBasicSpiritualUpgradeEffectResult: StartingChoiceEffectResult
    {
        private readonly int _count;

        public GainRandomBasicSpiritualUpgradeEffectResult(int count)
        {
            _count = count;
        }

        public override void Apply()
        {
            Effects.GainRandomBasicSpiritualUpgrade(_count);
        }

        public override string Description => ToDescriptionLocaKey(this).Format(new { count = _count });
        public override StartingChoiceEffectApplicationTiming ApplicationTiming => StartingChoiceEffectApplicationTiming.AfterMapGeneration;
    }
}
