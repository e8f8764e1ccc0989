/*
 * Keeps one selected trade route and moves the selection either among the routes of the selected
 * route's quadrant or across quadrants. Stepping inside a quadrant overrides the base class's
 * next/previous hooks and hands the base helpers a list filtered to that quadrant. Quadrant
 * stepping starts from the selected route's quadrant, advances the quadrant id with Next or
 * Previous, and keeps advancing until it finds a quadrant that holds a route. It then selects the
 * first route found in that quadrant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Models.TradeRoutes
{
    public class SelectedTradeRouteService : SelectedService<ITradeRoute>, ISelectedTradeRouteService
    {
        private readonly ITradeRouteService _tradeRouteService;

        [Inject]
        public SelectedTradeRouteService(ITradeRouteService tradeRouteService)
        {
            _tradeRouteService = tradeRouteService;
        }

        /// <summary>
        /// True only when something is selected and its quadrant holds at least two routes, so
        /// there is another route to step to; with nothing selected it is false.
        /// </summary>
        public override bool CanChangeSelection
        {
            get
            {
                if (Selected == null)
                {
                    return false;
                }

                return _tradeRouteService.TradeRoutes.Count(tradeRoute =>
                    tradeRoute.Building.QuadrantId == Selected.Building.QuadrantId) > 1;
            }
        }

        protected override ITradeRoute GetNextOf(ITradeRoute element)
        {
            return GetNextOf(element, GetTradeRoutesInSameQuadrant(element));
        }

        protected override ITradeRoute GetPreviousOf(ITradeRoute element)
        {
            return GetPreviousOf(element, GetTradeRoutesInSameQuadrant(element));
        }

        /// <summary>
        /// Keeps the service's route order, so the base class steps through the quadrant's routes
        /// in that order; the passed element is itself part of the result.
        /// </summary>
        private List<ITradeRoute> GetTradeRoutesInSameQuadrant(ITradeRoute element)
        {
            return _tradeRouteService.TradeRoutes.Where(tradeRoute =>
                tradeRoute.Building.QuadrantId == element.Building.QuadrantId).ToList();
        }

        public void SelectNextQuadrant()
        {
            // The starting quadrant comes from the selection, so quadrant stepping cannot begin
            // without one.
            if (Selected == null)
            {
                throw new InvalidOperationException("Can not select next quadrant, nothing is selected yet");
            }

            SelectNextOrPrevious(
                Selected,
                _tradeRouteService.TradeRoutes,
                quadrantId => quadrantId.Next()
            );
        }

        public void SelectPreviousQuadrant()
        {
            if (Selected == null)
            {
                throw new InvalidOperationException("Can not select previous quadrant, nothing is selected yet");
            }

            SelectNextOrPrevious(
                Selected,
                _tradeRouteService.TradeRoutes.Reverse().ToList(),
                quadrantId => quadrantId.Previous()
            );
        }

        /// <summary>
        /// Depends only on the routes, not on the selection: for example, routes in quadrants A, A
        /// and B give two distinct ids, so this is true.
        /// </summary>
        public bool CanChangeQuadrant =>
            _tradeRouteService.TradeRoutes.Select(tradeRoute =>
                tradeRoute.Building.QuadrantId).Distinct().Count() > 1;

        private void SelectNextOrPrevious(ITradeRoute tradeRoute, IList<ITradeRoute> tradeRoutes,
            Func<QuadrantId, QuadrantId> quadrantFunc)
        {
            // Begins at the neighbouring quadrant rather than the current one; a quadrant without
            // routes is skipped by applying quadrantFunc again.
            var nextQuadrant = quadrantFunc(tradeRoute.Building.QuadrantId);

            // Stops only once TryToSelectNext has selected a route.
            while (!TryToSelectNext(tradeRoutes, nextQuadrant))
            {
                nextQuadrant = quadrantFunc(nextQuadrant);
            }
        }

        /// <summary>
        /// Selects the first route in the given order whose quadrant matches and returns true;
        /// returns false without touching the selection when none matches.
        /// </summary>
        private bool TryToSelectNext(IEnumerable<ITradeRoute> tradeRoutes, QuadrantId quadrantId)
        {
            foreach (var element in tradeRoutes)
            {
                if (element.Building.QuadrantId == quadrantId)
                {
                    Select(element);
                    return true;
                }
            }

            return false;
        }
    }
}
