/*
 * Describes one trade run of a caravan: a destination quadrant, a passenger list, separate
 * outbound and inbound resource sets, and a stage value stepped through TradeStatus. Each load and
 * deliver method takes the caravan's storage plus a source or destination storage, so goods move
 * between storages the caller passes in.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.TradeRoutes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.TradeRoutes
{
    /// <summary>
    /// Stages of a trade in declared order. Numbering starts at 1, so an unset default of 0 matches
    /// no named stage; the later members count up from there, which gives TradePostEnd the value 8.
    /// </summary>
    public enum TradeStatus
    {
        TradePostStart = 1,
        FromLoadMaterials,
        FromLoadFood,
        DestinationDeliverAndLoadMaterials,
        DestinationDeliverAndLoadFood,
        FromDeliverMaterials,
        FromDeliverFood,
        TradePostEnd,
    }

    public interface ITrade
    {
        QuadrantId Destination { get; set; }
        IReadOnlyList<Agent> Passengers { get; }
        ITradeResources OutboundResources { get; }
        ITradeResources InboundResources { get; }
        bool IsValid { get; }
        TradeStatus Status { get; set; }
        void Initialize(TradeBalancing balancing, TradeModifiers modifiers);
        /// <summary>
        /// passengerToReplace defaults to null, so a call with one argument names no agent to swap
        /// out.
        /// </summary>
        void AddPassenger(Agent passenger, Agent passengerToReplace = null);
        void RemovePassenger(Agent passenger);
        void RemoveAllPassengers();
        void ClearAllPassengers();
        int NumberOfPassengerSlots { get; }
        void NextStatus(IResourceStorage caravanStorage);
        /// <summary>
        /// Takes another ITrade as its source, so one trade's stage can be set from another's.
        /// </summary>
        void CopyStatus(ITrade trade);
        void DeliverFood(IResourceStorage caravanStorage, IResourceStorage destinationStorage);
        void LoadOutboundFood(IResourceStorage caravanStorage, IResourceStorage sourceStorage);
        void LoadInboundFood(IResourceStorage caravanStorage, IResourceStorage sourceStorage);
        void LoadOutboundMaterials(IResourceStorage caravanStorage, IResourceStorage sourceStorage);
        void LoadInboundMaterials(IResourceStorage caravanStorage, IResourceStorage sourceStorage);
        void DeliverMaterials(IResourceStorage caravanStorage, IResourceStorage destinationStorage);
        void DeliverAll(IResourceStorage caravanStorage, IResourceStorage destinationStorage);
    }
}
