/*
 * Describes agents disappearing; the list starts with one agent, grows through AddAgent, and all
 * names go into one text.
 */
using System.Linq;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class AgentsDisappearEffect : IEventEffect
    {
        private readonly List<Agent> _agents;

        public AgentsDisappearEffect(Agent agent) => _agents = new List<Agent> {agent};

        /// <summary>
        /// No duplicate check, so an agent added twice is named twice.
        /// </summary>
        public void AddAgent(Agent agent) => _agents.Add(agent);

        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new { agents = _agents.Select(a => a.Name).ToArray() });
    }
}
