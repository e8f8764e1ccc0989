/*
 * Persists the already-rolled discontent amount, so ToModel restores exactly that signed value
 * instead of drawing a new one from the effect's min and max.
 */
using System;
using RALVALOR.Core.Balancings.Journeys;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeDiscontent
{
    [Serializable]
    public class ChangeDiscontentEffectResultDto : IJourneyEventEffectResultDto
    {
        [SerializeField]
        private int amount;

        public ChangeDiscontentEffectResultDto(int amount)
        {
            this.amount = amount;
        }

        public int Amount => amount;

        public IJourneyEventEffectResult ToModel() => new ChangeDiscontentEffectResult(amount);
    }
}
