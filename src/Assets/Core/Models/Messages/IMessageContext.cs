/*
 * Mutable context a message is built with: count, agent, agent list, quadrant, position and
 * resource type. It adds derived display names and DTO serialisation.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Messages
{
    public interface IMessageContext
    {
        int Count { set; get; }
        Agent Agent { set; get; }
        IList<Agent> Agents { set; get; }
        /// <summary>
        /// AnyAgents and AllAgents are read-only views alongside the settable Agent and Agents.
        /// </summary>
        bool AnyAgents { get; }
        IList<Agent> AllAgents { get; }
        QuadrantId QuadrantId { set; get; }
        Position Position { set; get; }
        MessageContextDto ToDto();

        string QuadrantName { get; }
        /// <summary>
        /// ResourceType is write-only; its value is readable only as the display name through
        /// ResourceTypeName.
        /// </summary>
        ResourceType ResourceType { set; }
        string ResourceTypeName { get; }
    }
}
