/*
 * Computes an agent's discontent from its needs. Each Tick recalculates the base value and the
 * clamped value from the needs average and a modifier offset, then raises OnValueChanged.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Agents.Discontent;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Attributes
{
    public class AgentDiscontent : IAgentDiscontent
    {
        public event ValueChangedHandler OnValueChanged;
        
        public float Value { get; private set; }
        public float BaseValue { get; private set; }
        /// <summary>
        /// Filtered against this agent's modifications context on every read.
        /// </summary>
        public IEnumerable<Modification> Modifications => _modifiers.Modifications.FindAllMatching(_modificationsContext);

        private readonly AgentDiscontentModifiers _modifiers;
        private readonly AgentNeeds _agentNeeds;
        private readonly ModificationsContext _modificationsContext;

        public AgentDiscontent(AgentDiscontentModifiers modifiers, AgentNeeds agentNeeds, ModificationsContext modificationsContext)
        {
            _modifiers = modifiers;
            _agentNeeds = agentNeeds;
            _modificationsContext = modificationsContext;
        }

        /// <summary>
        /// The value is recalculated on every tick and subscribers are notified, even when the
        /// value has not changed.
        /// </summary>
        public void Tick(Tick tick)
        {
            CalculateDiscontent();
            OnValueChanged?.Invoke();
        }

        public void CalculateDiscontent()
        {
            // The needs average is normalized with bounds -3 and 3, then denormalized with 100 and
            // 0 in that order.
            BaseValue = MathExtensions.Normalize(_agentNeeds.Average, -3, 3).Denormalize(100, 0);
            // The offset is added after the base value is computed, and the clamp keeps Value
            // within 0 to 100. For example, a base of 95 plus an offset of 10 gives 100, not 105.
            Value = Mathf.Clamp(BaseValue + _modifiers.AgentDiscontentOffset, 0, 100);
        }
    }
}
