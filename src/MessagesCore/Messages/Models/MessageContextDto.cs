/*
 * Holds a serializable snapshot of a message context in plain fields: agents as integer ids and
 * the position as an int array. Read-only properties return the stored values, except Position,
 * which is rebuilt on read.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages
{
    [Serializable]
    public class MessageContextDto
    {
        [SerializeField] private int agent;
        [SerializeField] private List<int> agents;
        [SerializeField] private int count;
        [SerializeField] private QuadrantId quadrantId;
        [SerializeField] private int[] position;
        [SerializeField] private ResourceType resourceType;

        public MessageContextDto()
        {
        }

        public MessageContextDto(int agent, List<int> agents, int count, QuadrantId quadrantId, int[] position,
            ResourceType resourceType)
        {
            this.agent = agent;
            this.agents = agents;
            this.count = count;
            this.quadrantId = quadrantId;
            this.position = position;
            this.resourceType = resourceType;
        }

        public int Agent => agent;
        public List<int> Agents => agents;

        public int Count => count;

        public QuadrantId QuadrantId => quadrantId;

        /// <summary>
        /// A null array, or one of any length other than two, gives null rather than calling
        /// Position.Of.
        /// </summary>
        public Position Position => position is { Length: 2 } ? Position.Of(position) : null;

        public ResourceType ResourceType => resourceType;
    }
}
