/*
 * Mirrors the interaction balancing layout for modifiers, with one selection, one result and one
 * effect modifier object. Each child is created once by a field initializer and exposed read-only.
 * The selection and result children route their serialized base values through modifications
 * objects.
 */
using System;
using RALVALOR.Core.Balancings.Agents.Interactions.Effect;
using RALVALOR.Core.Balancings.Agents.Interactions.Result;
using RALVALOR.Core.Balancings.Agents.Interactions.Selection;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Interactions
{
    [Serializable]
    public class AgentInteractionModifiers
    {
        [SerializeField]
        private AgentInteractionSelectionModifiers selection = new AgentInteractionSelectionModifiers();

        public AgentInteractionSelectionModifiers Selection => selection;

        [SerializeField]
        private AgentInteractionResultModifiers result = new AgentInteractionResultModifiers();

        public AgentInteractionResultModifiers Result => result;

        [SerializeField]
        private AgentInteractionEffectModifiers effect = new AgentInteractionEffectModifiers();

        public AgentInteractionEffectModifiers Effect => effect;
    }
}
