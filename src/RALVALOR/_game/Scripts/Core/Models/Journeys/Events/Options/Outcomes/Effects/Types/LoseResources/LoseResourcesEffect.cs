/*
 * Turns a resource-loss definition into a result for one resource type by rolling an amount
 * between min and max.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Persistence;
using UnityEngine;
using Random = RALVALOR.Core.Util.Randomness.Random;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.LoseResources
{
    [Serializable]
    [SRName("LoseResources")]
    public class LoseResourcesEffect : IJourneyEventEffectDefinition
    {
        [SerializeField] private ResourceType type;
        [SerializeField] private int min;
        [SerializeField] private int max;

        public IJourneyEventEffectResult ToResult(IJourneyEvent journeyEvent)
        {
            // If Range's upper bound is exclusive, min 1 and max 3 give 1, 2 or 3. The amount
            // stays unsigned, and the result negates it only for display.
            var amount = Random.Range(min, max + 1);

            return new LoseResourcesEffectResult(type, amount);
        }
    }
}
