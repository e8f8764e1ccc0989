/*
 * Passes when the journey's sleep need is at or above minNeed, an inspector float that defaults to
 * 2, so a need of exactly 2 passes.
 */
using System;
using RALVALOR.Core.Attributes;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances.Needs
{
    [Serializable]
    public class HighSleepNeedEventOptionCondition : JourneyEventOptionCondition
    {
        [SerializeField]
        private float minNeed = 2;
        
        public override bool IsFulfilled(IJourneyState journeyState)
        {
            return journeyState.GetNeed(NeedType.Sleep) >= minNeed;
        }
    }
}
