/*
 * Serialized, read-only settings for the stop-interactions action: an influence cost of 50, an
 * active duration of 480 and a cooldown of 40, unless changed in the inspector.
 */
using System;
using NaughtyAttributes;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.StopAgentInteractions
{
    [Serializable]
    public class StopInteractionsBalancing
    {
        [SerializeField]
        private int influenceCosts = 50;
        
        /// <summary>
        /// The InfoBox from NaughtyAttributes only shows a warning in the inspector. Nothing in
        /// code keeps this value equal to the perk's duration.
        /// </summary>
        [InfoBox(
            "This duration must match the duration of the perk StopInteractions!",
            EInfoBoxType.Warning)]
        [SerializeField]
        private int activeDuration = 480;
        
        [SerializeField]
        private int cooldownDuration = 40;

        public int InfluenceCosts => influenceCosts;
        public int ActiveDuration => activeDuration;
        public int CooldownDuration => cooldownDuration;
    }
}
