/*
 * Turns a fear-change definition into a result by rolling an amount between min and max and
 * signing it by type.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Persistence;
using UnityEngine;
using Random = RALVALOR.Core.Util.Randomness.Random;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeFear
{
    [Serializable]
    [SRName("ChangeFear")]
    public class ChangeFearEffect : IJourneyEventEffectDefinition
    {
        [SerializeField] private ChangeFearType type;
        [SerializeField] private int min;
        [SerializeField] private int max;

        public IJourneyEventEffectResult ToResult(IJourneyEvent journeyEvent)
        {
           // If Range's upper bound is exclusive, min 2 and max 4 give 2, 3 or 4.
           var amount = Random.Range(min, max + 1);

            // Any type other than Increase negates the roll: 3 becomes -3.
            return new ChangeFearEffectResult(type == ChangeFearType.Increase? amount : -amount);
        }
    }
}
