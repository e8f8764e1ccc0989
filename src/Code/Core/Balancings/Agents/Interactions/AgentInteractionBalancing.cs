/*
 * Groups the three interaction settings blocks (selection, result and effect) into one
 * serializable object, so a single Unity field can hold all interaction balancing. A field
 * initializer creates each block, and a read-only property returns that same instance rather than
 * a copy.
 */
using System;
using RALVALOR.Core.Balancings.Agents.Interactions.Effect;
using RALVALOR.Core.Balancings.Agents.Interactions.Result;
using RALVALOR.Core.Balancings.Agents.Interactions.Selection;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Interactions
{
    [Serializable]
    public class AgentInteractionBalancing
    {
        [SerializeField]
        private AgentInteractionSelectionBalancing selection = new AgentInteractionSelectionBalancing();

        public AgentInteractionSelectionBalancing Selection => selection;

        [SerializeField]
        private AgentInteractionResultBalancing result = new AgentInteractionResultBalancing();

        public AgentInteractionResultBalancing Result => result;

        [SerializeField]
        private AgentInteractionEffectBalancing effect = new AgentInteractionEffectBalancing();

        public AgentInteractionEffectBalancing Effect => effect;
    }
}
