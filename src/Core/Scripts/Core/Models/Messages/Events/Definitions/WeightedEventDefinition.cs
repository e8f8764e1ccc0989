/*
 * Base for weighted event definitions, exposing read-only the weight, category and regular event
 * type kept in Unity-serialized private fields.
 */
using System;
using RALVALOR.Core.Models.Messages.Events.Types.Regular;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    [Serializable]
    public abstract class WeightedEventDefinition : EventDefinition, IWeightedEventDefinition
    {
        /// <summary>
        /// No code here assigns these; their values come from serialized data.
        /// </summary>
        [SerializeField] private int weight;
        [SerializeField] private RegularEventCategory category;
        [SerializeField] private RegularEventType regularEventType;
        
        public int Weight => weight;
        public RegularEventCategory Category => category;
        public RegularEventType RegularEventType => regularEventType;
    }
}
