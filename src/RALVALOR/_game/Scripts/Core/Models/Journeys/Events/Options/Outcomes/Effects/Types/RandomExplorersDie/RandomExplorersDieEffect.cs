/*
 * Picks the explorers that die when the result is created rather than when it is applied, by
 * taking the first count of the event's random explorers.
 */
using System;
using System.Linq;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.RandomExplorersDie
{
    [Serializable]
    [SRName("RandomExplorersDie")]
    public class RandomExplorersDieEffect : IJourneyEventEffectDefinition
    {
        [SerializeField] private int count = 1;

        public IJourneyEventEffectResult ToResult(IJourneyEvent journeyEvent)
        {
            // ToList fixes the selection. With fewer explorers than count the list is shorter, and
            // a count of 0 gives an empty list.
            return new RandomExplorersDieEffectResult(journeyEvent.RandomExplorers.Take(count).ToList());
        }
    }
}
