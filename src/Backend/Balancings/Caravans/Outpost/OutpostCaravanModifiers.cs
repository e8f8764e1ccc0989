/*
 * Inherits movement and torch modifiers for CaravanType.Outpost and adds a capacity offset whose
 * serialized base passes through its own modifications on every read.
 */
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Caravans.Outpost
{
    [System.Serializable]
    public class OutpostCaravanModifiers : CaravanModifiers
    {
        [SerializeField]
        private int capacityOffset;

        public OutpostCaravanModifiers()
            : base(CaravanType.Outpost)
        {
        }

        /// <summary>
        /// Built by a property initializer, which runs before the base constructor, and registered
        /// under AgentCapacity with no caravan type argument.
        /// </summary>
        public ISinglePropertyIntModifications CapacityOffsetModifications { get; } = new SinglePropertyIntModifications<OutpostCaravanModifiers>(
            CaravanAttributeType.AgentCapacity, nameof(CapacityOffset), m => m.CapacityOffset);
        
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int CapacityOffset => CapacityOffsetModifications.Calculate(capacityOffset);
    }
}
