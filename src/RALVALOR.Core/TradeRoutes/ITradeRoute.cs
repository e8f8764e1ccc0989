/*
 * A trade route bound to a building. It can be started or stopped, holds the current and next
 * trades, its passengers and a caravan, runs through StartTradeCycle and EndTradeCycle, steps its
 * quadrant forward and back, and converts to a TradeRouteDto.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;

namespace RALVALOR.Core.Models.TradeRoutes
{
    public delegate void TradeChangedHandler();
    
    /// <summary>
    /// There are no explicit values, so Started is 0 and is the default status.
    /// </summary>
    public enum TradeRouteStatus
    {
        Started,
        Stopped,
    }
    
    public interface ITradeRoute
    {
        ITradeRouteBuilding Building { get; set; }
        event TradeChangedHandler OnChanged;
        int Id { get; }
        TradeRouteStatus Status { get; }
        void StartRoute();
        void StopRoute();
        ITrade CurrentTrade { get; }
        ITrade NextTrade { get; }
        IReadOnlyList<Agent> Passengers { get; }
        int NumberOfPassengerSlots { get; }
        void AddPassenger(Agent passenger, Agent passengerToReplace = null);
        void RemovePassenger(Agent passenger);
        /// <summary>
        /// CanStart and InProgress are read-only, so route state is changed only through the start,
        /// stop and cycle calls.
        /// </summary>
        bool CanStart { get; }
        bool InProgress { get; }
        void StartTradeCycle();
        void EndTradeCycle();
        Caravan.ITradeCaravan Caravan { get; }
        TradeRouteDto ToDto();
        bool CanChangeQuadrant { get; }
        void NextQuadrant();
        void PreviousQuadrant();
        void Disable();
        bool IsDisabled { get; }
    }
}
