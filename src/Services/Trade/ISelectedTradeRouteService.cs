/*
 * Adds guarded quadrant stepping to the selection service for trade routes.
 */
namespace RALVALOR.Core.Models.TradeRoutes
{
    public interface ISelectedTradeRouteService : ISelectedService<ITradeRoute>
    {
        void SelectNextQuadrant();
        void SelectPreviousQuadrant();
        bool CanChangeQuadrant { get; }
    }
}
