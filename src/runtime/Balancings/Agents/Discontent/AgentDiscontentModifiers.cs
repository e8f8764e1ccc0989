/*
 * Holds one agent discontent offset. The serialized base float goes through
 * Modifications.Calculate each time AgentDiscontentOffset is read, and the modifications object is
 * tied to the Discontent attribute type and to that property by name and selector.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Discontent
{
    [Serializable]
    public class AgentDiscontentModifiers
    {
        [SerializeField]
        private float agentDiscontentOffset;

        [Additive(ModificationEffectTrend.NegativeIsGood)]
        public float AgentDiscontentOffset => Modifications.Calculate(agentDiscontentOffset);

        public ISinglePropertyFloatModifications Modifications { get; } =
            new SinglePropertyFloatModifications<AgentDiscontentModifiers>(AgentAttributeType.Discontent,
                nameof(AgentDiscontentOffset),
                m => m.AgentDiscontentOffset);
    }
}
