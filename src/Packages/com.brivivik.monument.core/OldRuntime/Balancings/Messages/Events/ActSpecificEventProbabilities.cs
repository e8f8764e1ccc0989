/*
 * Holds eight serialized probabilities, one for each pairing of common or rare with negative,
 * neutral, positive or disaster events, and answers lookups by event category. Each getter returns
 * the common field only for RegularEventCategory.Common and the rare field for every other
 * category value.
 */
using System;
using RALVALOR.Core.Models.Messages.Events.Types.Regular;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Messages.Events
{
    [Serializable]
    public class ActSpecificEventProbabilities : IActSpecificEventProbabilities
    {
        /// <summary>
        /// None of these fields has an initializer, so each stays 0 until serialized data supplies
        /// it.
        /// </summary>
        [Header("Common")]
        [SerializeField]
        private float commonNegativeEventP;

        [SerializeField]
        private float commonNeutralEventP;

        [SerializeField]
        private float commonPositiveEventP;

        [SerializeField]
        private float commonDisasterEventP;

        [Header("Rare")]
        [SerializeField]
        private float rareNegativeEventP;

        [SerializeField]
        private float rareNeutralEventP;

        [SerializeField]
        private float rarePositiveEventP;

        [SerializeField]
        private float rareDisasterEventP;
        
        /// <summary>
        /// The discard arm means these lookups never throw: any category other than Common,
        /// whatever its value, falls to the rare field, unlike the act lookup in
        /// EventProbabilityBalancing.
        /// </summary>
        public float GetNegativeEventP(RegularEventCategory category) => category switch
        {
            RegularEventCategory.Common => commonNegativeEventP,
            _ => rareNegativeEventP
        };

        public float GetNeutralEventP(RegularEventCategory category) => category switch
        {
            RegularEventCategory.Common => commonNeutralEventP,
            _ => rareNeutralEventP
        };

        public float GetPositiveEventP(RegularEventCategory category) => category switch
        {
            RegularEventCategory.Common => commonPositiveEventP,
            _ => rarePositiveEventP
        };

        public float GetDisasterEventP(RegularEventCategory category) => category switch
        {
            RegularEventCategory.Common => commonDisasterEventP,
            _ => rareDisasterEventP
        };
    }
}
