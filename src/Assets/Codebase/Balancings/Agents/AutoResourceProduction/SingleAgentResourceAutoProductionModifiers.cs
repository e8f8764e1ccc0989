/*
 * Holds one agent's daily production amount for a single resource type and returns it with
 * modifications applied. The raw amount is a serialized field. The modifications are keyed by an
 * agent attribute chosen from the resource type, and the result is recalculated on every read of
 * DailyProductionAmount.
 */
using System;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.AutoResourceProduction
{
    [Serializable]
    public class SingleAgentResourceAutoProductionModifiers
    {
        public ResourceType ResourceType { get; }
    
        [SerializeField] private float dailyProductionAmount;
        /// <summary>
        /// ResearchPoints is the only resource type mapped to an attribute; any other type throws
        /// ArgumentOutOfRangeException. The constructor reads this property, so building the class
        /// with any other resource type fails.
        /// </summary>
        private AgentAttributeType AttributeType => ResourceType switch
        {
            ResourceType.ResearchPoints => AgentAttributeType.ResearchPointAutoProduction,
            _ => throw new ArgumentOutOfRangeException()
        };

        public SingleAgentResourceAutoProductionModifiers(ResourceType resourceType)
        {
            ResourceType = resourceType;
            // ResourceType has to be assigned before this point, because AttributeType reads it.
            // The modifications object gets the property name and a getter for
            // DailyProductionAmount.
            DailyProductionAmountModifications = 
                new SinglePropertyFloatModifications<SingleAgentResourceAutoProductionModifiers>(
                    AttributeType,
                    nameof(DailyProductionAmount),
                    m => m.DailyProductionAmount);
        }

        public ISinglePropertyFloatModifications DailyProductionAmountModifications { get; }
    
        /// <summary>
        /// No value is cached: every read passes the raw serialized amount through Calculate, so a
        /// change in modifications shows up on the next read.
        /// </summary>
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public float DailyProductionAmount => DailyProductionAmountModifications
            .Calculate(dailyProductionAmount);
    }
}
