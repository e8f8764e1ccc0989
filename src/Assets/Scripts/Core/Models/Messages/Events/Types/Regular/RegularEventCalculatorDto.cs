/*
 * Serializable holder of RegularEventCalculator's two category weights. ToDto fills it and
 * InitializeFromDto reads it back. The private SerializeField fields let Unity serialization store
 * the values, while the properties expose them read-only.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Types.Regular {
    [Serializable]
    public class RegularEventCalculatorDto : IDto {
        [SerializeField] private float commonEventProbability;
        [SerializeField] private float rareEventProbability;

        // needed for QuickSave
        public RegularEventCalculatorDto() {
        }

        public RegularEventCalculatorDto(
            float commonEventProbability,
            float rareEventProbability
        ) {
            this.commonEventProbability = commonEventProbability;
            this.rareEventProbability = rareEventProbability;
        }

        public float CommonEventProbability => commonEventProbability;

        public float RareEventProbability => rareEventProbability;
    }
}
