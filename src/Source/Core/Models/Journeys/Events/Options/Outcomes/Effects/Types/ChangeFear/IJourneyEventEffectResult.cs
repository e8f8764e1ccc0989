/*
 * Holds the signed amount of a fear effect result for saving; ToModel rebuilds a
 * ChangeFearEffectResult with that amount, so a reload keeps the same value.
 */
using System;
using RALVALOR.Core.Balancings.Journeys;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeFear
{
    [Serializable]
    public class ChangeFearEffectResultDto : IJourneyEventEffectResultDto
    {
        [UnityEngine.SerializeField]
        private int amount;

        public ChangeFearEffectResultDto(int amount)
        {
            this.amount = amount;
        }

        public int Amount => amount;

        public IJourneyEventEffectResult ToModel() => new ChangeFearEffectResult(amount);
    }
}
