/*
 * Holds whether an agent is insane, and insanity only goes one way: MakeInsane changes false to
 * true and raises OnMadeInsane, or throws if the agent is already insane.
 */
using System;

namespace RALVALOR.Core.Models.Agents.Insanity
{
    public class AgentInsanity : IAgentInsanity
    {
        public AgentInsanity(bool isInsane)
        {
            IsInsane = isInsane;
        }

        public event MadeInsaneHandler OnMadeInsane;
        public bool IsInsane { get; private set; }

        public void MakeInsane()
        {
            if (IsInsane)
            {
                throw new Exception("Cannot make an agent insane if it is already insane");
            }
            IsInsane = true;
            OnMadeInsane?.Invoke();
        }
    }
}
