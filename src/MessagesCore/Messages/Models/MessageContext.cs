using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Messages
{
    public class MessageContext : IMessageContext
    {
        public int Count { get; set; }
        public Agent Agent { get; set; }

        /// <summary>
        /// Holds a limited set of agents as per content.
        /// Do not iterate over all to retrieve specific leader or model agent
        /// Please retrieve a deck with cards instead and search in the cards
        /// </summary>
        public IList<Agent> Agents { get; set; }

        public bool AnyAgents => Agent != null || Agents is { Count: > 0 };

        public QuadrantId QuadrantId { get; set; }
        public Position Position { get; set; }

        public string QuadrantName => QuadrantId.ToNameLocaKey().Localize();

        public ResourceType ResourceType { private get; set; }
        public string ResourceTypeName => ResourceType.ToNameLocaKey().Localize();

        public IList<Agent> AllAgents
        {
            get
            {
                List<Agent> agents = new();
                if (Agent != null)
                {
                    agents.Add(Agent);
                }

                if (Agents != null)
                {
                    agents.AddRange(Agents);
                }

                return agents;
            }
        }

        public MessageContextDto ToDto()
        {
            return new MessageContextDto(Agent?.Id ?? -1, Agents?.Select(agent => agent.Id).ToList() ?? new List<int>(),
                Count, QuadrantId, Position?.ToDto(), ResourceType);
        }
    }
}
