/*
 * Holds one trade plan: its destination, its passengers, and the outbound and inbound resource
 * amounts. It also drives the caravan through the trade's stages. NextStatus moves Status to the
 * next stage whose condition holds for the plan and for what the caravan currently carries. The
 * Load and Deliver methods move resources between the caravan and a source or destination storage.
 * Initialize must be called before NumberOfPassengerSlots is read, and AddPassenger reads it
 * whenever no replacement is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Balancings.TradeRoutes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.TradeRoutes
{
    public class Trade : ITrade
    {
        /// <summary>
        /// Every resource type included in trade routes except Food, which is loaded and delivered
        /// in stages of its own.
        /// </summary>
        private static readonly IList<ResourceType> TradeableMaterials = Enums.GetValues<ResourceType>()
            .Where(type => type.IsIncludedInTradeRoutes()).Where(type => type != ResourceType.Food).ToList();

        private List<Agent> _passengers;
        private TradeBalancing _balancing;
        private TradeModifiers _modifiers;

        public QuadrantId Destination { get; set; }

        public IReadOnlyList<Agent> Passengers => _passengers;

        public ITradeResources OutboundResources { get; }

        public ITradeResources InboundResources { get; }

        /// <summary>
        /// True when any outbound or inbound amount is above zero or at least one passenger is set;
        /// TradeRoute uses this to decide whether the route may start.
        /// </summary>
        public bool IsValid => OutboundResources.Any || InboundResources.Any || Passengers.Count > 0;

        public TradeStatus Status { get; set; }

        public Trade()
        {
            _passengers = new List<Agent>();
            OutboundResources = new TradeResources();
            InboundResources = new TradeResources();
            Status = TradeStatus.TradePostStart;
        }

        /// <summary>
        /// Copies the destination, the passengers and both resource sets, but starts at
        /// TradePostStart instead of taking the source's status. The passenger list is new but
        /// holds the same Agent objects, and the copy has no balancing until Initialize runs.
        /// </summary>
        public Trade(ITrade tradeToCopy)
        {
            Destination = tradeToCopy.Destination;
            _passengers = new List<Agent>(tradeToCopy.Passengers);
            OutboundResources = new TradeResources(tradeToCopy.OutboundResources);
            InboundResources = new TradeResources(tradeToCopy.InboundResources);
            Status = TradeStatus.TradePostStart;
        }

        public Trade([NotNull] TradeDto dto)
        {
            Destination = dto.Destination;

            OutboundResources = new TradeResources(dto.OutboundResources);
            InboundResources = new TradeResources(dto.InboundResources);
            Status = dto.Status;
        }

        public void Initialize(TradeBalancing balancing, TradeModifiers modifiers)
        {
            _balancing = balancing;
            _modifiers = modifiers;
        }

        /// <summary>
        /// Replaces the list outright and flags each new agent; agents in the previous list keep
        /// their flag.
        /// </summary>
        public void SetPassengers([NotNull] IEnumerable<Agent> agents)
        {
            _passengers = agents.ToList();
            foreach (var agent in _passengers)
            {
                agent.IsTradePassenger = true;
            }
        }

        /// <summary>
        /// Either appends when a slot is free or swaps in at passengerToReplace's position, which
        /// keeps the list order. Capacity is checked only on the append path. Example: with 3 slots
        /// and 3 passengers, adding alone throws, but adding with a replacement succeeds.
        /// </summary>
        public void AddPassenger([NotNull] Agent passenger, Agent passengerToReplace = null)
        {
            if (passenger.IsTradePassenger || _passengers.Contains(passenger))
            {
                throw new ArgumentException($"Passenger {passenger} is already trade passenger");
            }

            if (passengerToReplace == null)
            {
                if (Passengers.Count >= NumberOfPassengerSlots)
                {
                    throw new ArgumentException("Passengers already at capacity");
                }

                passenger.IsTradePassenger = true;
                _passengers.Add(passenger);
                return;
            }

            passenger.IsTradePassenger = true;
            passengerToReplace.IsTradePassenger = false;
            var index = _passengers.IndexOf(passengerToReplace);
            _passengers[index] = passenger;
        }

        public void RemovePassenger([NotNull] Agent passenger)
        {
            if (!passenger.IsTradePassenger || !_passengers.Contains(passenger))
            {
                throw new ArgumentException($"Passenger {passenger} is not trade passenger");
            }

            passenger.IsTradePassenger = false;
            _passengers.Remove(passenger);
        }

        public void RemoveAllPassengers()
        {
            // Iterates over a snapshot because RemovePassenger edits the list; each removal also
            // clears the agent's flag.
            foreach (var agent in Passengers.ToArray())
            {
                RemovePassenger(agent);
            }
        }

        public void ClearAllPassengers()
        {
            // Empties the list without resetting IsTradePassenger, so these agents stay flagged;
            // StartTradeCycle calls this after copying them into the new current trade.
            _passengers.Clear();
        }

        /// <summary>
        /// Balancing base plus modifier offset, e.g. 2 + 1 = 3 slots.
        /// </summary>
        public int NumberOfPassengerSlots => _balancing.NumberOfPassengerSlots + _modifiers.NumberOfPassengerSlotsOffset;

        public void NextStatus([NotNull] IResourceStorage caravanStorage)
        {
            // Candidates are the statuses numerically after the current one, taken in the order
            // Enums.GetValues yields them; the first applicable one wins. TradePostEnd is always
            // applicable, so stages with nothing to do are skipped, e.g. FromLoadFood when no
            // outbound food is planned. First throws when no later status exists.
            var nextStatus = Enums.GetValues<TradeStatus>().Where(s => (int)s > (int)Status)
                .First(s => StatusIsApplicable(s, caravanStorage));
            Status = nextStatus;
        }

        public void CopyStatus([NotNull] ITrade trade)
        {
            Status = trade.Status;
        }

        /// <summary>
        /// A status not mapped here throws, so none may lie between the current status and the next
        /// applicable one.
        /// </summary>
        private bool StatusIsApplicable(TradeStatus status, IResourceStorage caravanStorage)
        {
            if (status == TradeStatus.FromLoadMaterials)
            {
                return OutboundResources.Resources.Any(pair => pair.Key != ResourceType.Food && pair.Value > 0);
            }

            if (status == TradeStatus.FromLoadFood)
            {
                return OutboundResources.Resources.Any(pair => pair.Key == ResourceType.Food && pair.Value > 0);
            }

            if (status == TradeStatus.DestinationDeliverAndLoadMaterials)
            {
                // The destination stage has work if passengers travel, inbound materials are
                // planned, or the caravan still carries a tradeable material.
                return Passengers.Count > 0 || InboundResources.Resources
                        .Any(pair => pair.Key != ResourceType.Food && pair.Value > 0) ||
                    TradeableMaterials.Any(caravanStorage.HasAny);
            }

            if (status == TradeStatus.DestinationDeliverAndLoadFood)
            {
                return InboundResources.Resources.Any(pair => pair.Key == ResourceType.Food && pair.Value > 0) ||
                    caravanStorage.HasAny(ResourceType.Food);
            }

            if (status == TradeStatus.FromDeliverMaterials)
            {
                return TradeableMaterials.Any(caravanStorage.HasAny);
            }

            if (status == TradeStatus.FromDeliverFood)
            {
                return caravanStorage.HasAny(ResourceType.Food);
            }

            if (status == TradeStatus.TradePostEnd)
            {
                return true;
            }

            throw new ArgumentException($"Trade Status {status} is not mapped");
        }

        public void DeliverFood(IResourceStorage caravanStorage, IResourceStorage destinationStorage)
        {
            destinationStorage.Add(ResourceType.Food, caravanStorage.RemoveAll(ResourceType.Food));
        }

        public void DeliverMaterials(IResourceStorage caravanStorage, IResourceStorage destinationStorage)
        {
            TradeableMaterials.ForEach(type => { destinationStorage.Add(type, caravanStorage.RemoveAll(type)); });
        }

        public void DeliverAll(IResourceStorage caravanStorage, IResourceStorage destinationStorage)
        {
            // Snapshots the caravan's whole content, including types outside trade routes, then
            // removes and adds that same snapshot.
            var resources = caravanStorage.ToResources();
            caravanStorage.Remove(resources);
            destinationStorage.Add(resources);
        }

        public void LoadOutboundFood(IResourceStorage caravanStorage, IResourceStorage sourceStorage)
        {
            LoadFood(caravanStorage, sourceStorage, OutboundResources);
        }

        public void LoadInboundFood(IResourceStorage caravanStorage, IResourceStorage sourceStorage)
        {
            LoadFood(caravanStorage, sourceStorage, InboundResources);
        }

        public void LoadOutboundMaterials(IResourceStorage caravanStorage, IResourceStorage sourceStorage)
        {
            LoadMaterials(caravanStorage, sourceStorage, OutboundResources);
        }

        public void LoadInboundMaterials(IResourceStorage caravanStorage, IResourceStorage sourceStorage)
        {
            LoadMaterials(caravanStorage, sourceStorage, InboundResources);
        }

        /// <summary>
        /// Requests the planned amount from the source through RemoveUpTo and adds whatever that
        /// returns to the caravan.
        /// </summary>
        private static void LoadFood(
            IResourceStorage caravanStorage,
            IResourceStorage sourceStorage,
            ITradeResources tradeResources
        )
        {
            caravanStorage.Add(
                ResourceType.Food,
                sourceStorage.RemoveUpTo(ResourceType.Food, tradeResources.Amount(ResourceType.Food))
            );
        }

        private static void LoadMaterials(
            IResourceStorage caravanStorage,
            IResourceStorage sourceStorage,
            ITradeResources tradeResources
        )
        {
            foreach (var type in TradeableMaterials)
            {
                caravanStorage.Add(type, sourceStorage.RemoveUpTo(type, tradeResources.Amount(type)));
            }
        }
    }
}
