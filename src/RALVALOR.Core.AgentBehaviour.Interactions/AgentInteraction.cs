/*
 * A tickable service that raises an event with the two interacting agents packed in a tuple, and
 * that exposes a tolerance base value.
 */
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Time;

using System;

namespace RALVALOR.Core.AgentBehaviour.Interactions
{
    public delegate void AgentInteractedHandler(Tuple<Agent, Agent> agents);

    public interface IAgentInteractionService : ITickable
    {
        event AgentInteractedHandler OnAgentInteracted;

        float ToleranceBaseValue { get; }
    }
}
