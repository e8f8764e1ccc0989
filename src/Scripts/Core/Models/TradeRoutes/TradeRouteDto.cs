/*
 * Persisted snapshot of one trade route, keyed by its int id for the repository. The constructor
 * copies the route's status, its progress flag, both trades as TradeDto and the caravan id, while
 * the quadrant and building ids come from the caller. The getters only expose these stored values.
 */
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.TradeRoutes
{
    [System.Serializable]
    public class TradeRouteDto : IDto<int>
    {
        [SerializeField] private int id;
        [SerializeField] private QuadrantId quadrantId;
        [SerializeField] private int buildingId;
        [SerializeField] private TradeRouteStatus status;
        [SerializeField] private bool inProgress;
        [SerializeField] private TradeDto currentTrade;
        [SerializeField] private TradeDto nextTrade;

        /// <summary>
        /// Only the caravan's id is stored; TradeRouteFactory looks the caravan up again on load.
        /// </summary>
        [SerializeField] private int tradeCaravanId;

        public TradeRouteDto(int id, QuadrantId quadrantId, int buildingId, ITradeRoute route)
        {
            this.id = id;
            this.quadrantId = quadrantId;
            this.buildingId = buildingId;
            status = route.Status;
            inProgress = route.InProgress;
            currentTrade = new TradeDto(route.CurrentTrade);
            nextTrade = new TradeDto(route.NextTrade);
            tradeCaravanId = route.Caravan.Id;
        }

        /// <summary>
        /// Leaves every field at its default value.
        /// </summary>
        public TradeRouteDto()
        {
        }

        public int Id => id;
        public QuadrantId QuadrantId => quadrantId;
        public int BuildingId => buildingId;
        public TradeRouteStatus Status => status;
        public bool InProgress => inProgress;
        public TradeDto CurrentTrade => currentTrade;
        public TradeDto NextTrade => nextTrade;
        public int TradeCaravanId => tradeCaravanId;
    }
}
