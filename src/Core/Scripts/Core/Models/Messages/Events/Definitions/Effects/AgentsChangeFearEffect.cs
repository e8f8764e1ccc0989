/*
 * Describes one fear change shared by a growing list of agents, so several agents with the same
 * change can be reported in a single effect text.
 */
using System.Linq;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Util;
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class AgentsChangeFearEffect : IEventEffect
    {
        private readonly List<Agent> _agents;
        public int Change { get; }

        public AgentsChangeFearEffect(Agent agent, int change)
        {
            _agents = new List<Agent> {agent};
            Change = change;
        }
        
        /// <summary>
        /// Appends without checking for duplicates; every added agent's name appears in the text,
        /// repeats included.
        /// </summary>
        public void AddAgent(Agent agent) => _agents.Add(agent);

        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new { agents = _agents.Select(a => a.Name).ToArray(), change = Change.ColorizeFearChange() });
    }
}
