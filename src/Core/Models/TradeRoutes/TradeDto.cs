/*
 * Turns a trade into a Unity-serializable snapshot of its destination, status, passenger ids and
 * inbound and outbound resource amounts. The constructor that takes a trade fills every field from
 * it. The parameterless constructor leaves the fields for deserialization to populate. The
 * read-only properties then expose the stored values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Serialization.Types;
using UnityEngine;

namespace RALVALOR.Core.Models.TradeRoutes
{
    [Serializable]
    public class TradeDto : IDto
    {
        [SerializeField] private QuadrantId destination;

        [SerializeField] private List<int> agents;

        [SerializeField] private TradeStatus status;

        [SerializeField] private SerializableDictionary<ResourceType, int> inboundResources;
        [SerializeField] private SerializableDictionary<ResourceType, int> outboundResources;

        public TradeDto([NotNull] ITrade trade)
        {
            destination = trade.Destination;

            // Passengers are reduced to their Id values, so the agent objects themselves are not
            // part of the snapshot.
            agents = trade.Passengers.Select(a => a.Id).ToList();

            status = trade.Status;
            inboundResources = new SerializableDictionary<ResourceType, int>(trade.InboundResources.Resources);
            outboundResources = new SerializableDictionary<ResourceType, int>(trade.OutboundResources.Resources);
        }

        /// <summary>
        /// Leaves all fields at their defaults, so Agents and both resource dictionaries return
        /// null until the fields are populated.
        /// </summary>
        public TradeDto()
        {
        }

        public QuadrantId Destination => destination;

        public List<int> Agents => agents;

        public TradeStatus Status => status;

        /// <summary>
        /// Returns the stored dictionary itself, so a caller's changes alter this DTO's data.
        /// </summary>
        public IDictionary<ResourceType, int> InboundResources => inboundResources;

        public IDictionary<ResourceType, int> OutboundResources => outboundResources;
    }
}
