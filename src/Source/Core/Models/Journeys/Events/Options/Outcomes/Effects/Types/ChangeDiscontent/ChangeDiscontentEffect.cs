/*
 * Defines an effect that changes discontent by a random amount drawn from min and max. The roll
 * happens once in ToResult, so the result and its saved DTO keep that value.
 */
using System;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;
using Random = RALVALOR.Core.Util.Randomness.Random;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeDiscontent
{
    [Serializable]
    [SerializeReferenceEditor.Scripts.SRNameAttribute("ChangeDiscontent")]
    public class ChangeDiscontentEffect : IJourneyEventEffectDefinition
    {
        [SerializeField]
        private ChangeFearType type;

        [SerializeField]
        private int min;
        [SerializeField]
        private int max;

        public IJourneyEventEffectResult ToResult(IJourneyEvent journeyEvent)
        {
            int amount = Random.Range(min, max + 1);
            // Only Increase keeps the roll positive; any other ChangeFearType value negates it, so
            // a roll of 3 becomes -3.
            return new ChangeDiscontentEffectResult(type == ChangeFearType.Increase ? amount : -amount);
        }
    }
}
