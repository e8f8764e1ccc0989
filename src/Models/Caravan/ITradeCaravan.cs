/*
 * A caravan bound to a settable trade route. It tracks a nullable current trade and announces
 * changes to it, can make its agents leave in a quadrant, and converts itself to a
 * TradeCaravanDto.
 */
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.TradeRoutes;

namespace RALVALOR.Core.Models.Caravan
{
    public delegate void CurrentTradeChangedHandler(ITrade? currentTrade);

    public enum TradeCaravanStatus
    {
        Trading,
        Returning
    }

    public interface ITradeCaravan : ICaravan
    {
        ITradeRoute TradeRoute { get; set; }
        /// <summary>
        /// Nullable, because a caravan may have no current trade; OnCurrentTradeChanged passes the
        /// same nullable type.
        /// </summary>
        ITrade? CurrentTrade { get; set; }
        event CurrentTradeChangedHandler OnCurrentTradeChanged;
        TradeCaravanDto ToDto();
        void MakeAgentsLeave(QuadrantId quadrantId);
        void NextTradeStatus();
    }
}
