/*
 * Creates outpost and trade caravans, keeps caravans in a UniRx reactive collection that callers
 * can subscribe to, and announces creations through OnCaravanCreated. It also releases removed
 * caravans and exposes the outpost caravan capacity.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Quadrants;
using UniRx;

namespace RALVALOR.Core.Models.Caravan
{
    public delegate void CaravanCreatedHandler(ICaravan caravan);
    
    public interface ICaravanService
    {
        event CaravanCreatedHandler OnCaravanCreated;
        IReactiveCollection<ICaravan> Caravans { get; }
        IOutpostCaravan CreateOutpostCaravan(QuadrantId from, QuadrantId to, IList<Agent> agents, IResources resources);
        ITradeCaravan CreateTradeCaravan(ITradeRouteBuilding tradeRouteBuilding);
        /// <summary>
        /// Generic, so callers receive the caravan already typed as the ICaravan subtype they
        /// request.
        /// </summary>
        T FindCaravanById<T>(int id) where T : ICaravan;
        void ReleaseRemovedCaravans();
        int OutpostCaravanCapacity { get; }
    }
}
