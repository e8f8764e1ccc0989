/*
 * Keeps the live collection of caravans and serves as the entry point for creating, finding,
 * saving and loading them. Creation picks a start position, asks the factory for the caravan and
 * registers it through SpawnCaravan, which announces it, adds it and watches for its destruction.
 * Destroyed caravans are only queued, and they leave Caravans when ReleaseRemovedCaravans is
 * called. Saving turns each live caravan into a DTO in the repository. Loading rebuilds outposts
 * first, then trade caravans, through the same spawn path.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Caravans;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Caravan
{
    public class CaravanService : ICaravanService, IPersistenceService
    {
        public event CaravanCreatedHandler OnCaravanCreated;
        
        public IReactiveCollection<ICaravan> Caravans { get; }

        private readonly ICaravanFactory _caravanFactory;
        private readonly ICaravanRepository _caravanRepository;
        private readonly IMapShapeService _mapShapeService;
        private readonly IBuildingService _buildingService;
        
        /// <summary>
        /// Filled from OnDestroyed and emptied by ReleaseRemovedCaravans; a destroyed caravan stays
        /// in Caravans between the two.
        /// </summary>
        private readonly IList<ICaravan> _caravansToRemove = new List<ICaravan>();
        
        private readonly CaravansBalancing _caravansBalancing;
        private readonly CaravansModifiers _caravansModifiers;
        
        [Inject]
        public CaravanService(
            ICaravanFactory caravanFactory,
            ICaravanRepository caravanRepository,
            IMapShapeService mapShapeService,
            Modifiers modifiers,
            Balancing balancing,
            IBuildingService buildingService
            )
        {
            _caravanFactory = caravanFactory;
            _caravanRepository = caravanRepository;
            _mapShapeService = mapShapeService;
            _buildingService = buildingService;
            Caravans = new ReactiveCollection<ICaravan>();

            _caravansBalancing = balancing.Caravans;
            _caravansModifiers = modifiers.Caravans;
        }

        public IOutpostCaravan CreateOutpostCaravan(QuadrantId from, QuadrantId to, IList<Agent> agents, IResources resources)
        {
            // For an outpost quadrant the start is a random position at distance 2 from the center
            // of the OutpostFire in that quadrant; otherwise it is taken from the quadrant's
            // center on the map shape.
            var fromPosition = from.IsOutpostQuadrant()
                ? _buildingService.GetBuildingsOfType<OutpostFire>().FirstOrDefault(outpostFire => outpostFire.QuadrantId == from)?.Center.AtDistance(2).TakeRandomOne()
                : _mapShapeService.Shape.GetQuadrant(from).Center.AtDistance(2).TakeRandomOne();
            
            var caravan = _caravanFactory.NewCaravan(CaravanType.Outpost, fromPosition, from, to, agents, resources);

            return SpawnCaravan<IOutpostCaravan>(caravan);
        }        
        
        public ITradeCaravan CreateTradeCaravan(ITradeRouteBuilding tradeRouteBuilding)
        {
            var fromPosition = tradeRouteBuilding.Center;
            var from = tradeRouteBuilding.QuadrantId;

            // Trade caravans get default values for the destination quadrant and agents, and they
            // start with an empty Resources.
            var caravan = _caravanFactory.NewCaravan(CaravanType.Trade, fromPosition, from, default, default, new Resources());

            return SpawnCaravan<ITradeCaravan>(caravan);
        }

        /// <summary>
        /// Returns the default of T, null for reference types, when no caravan of that type has the
        /// id.
        /// </summary>
        public T FindCaravanById<T>(int id) where T : ICaravan =>
            Caravans.OfType<T>().FirstOrDefault(c => c.Id == id);

        public void ReleaseRemovedCaravans()
        {
            _caravansToRemove.ForEach(c => Caravans.Remove(c));
            _caravansToRemove.Clear();
        }
        
        /// <summary>
        /// OnCaravanCreated fires before the caravan is added to Caravans. The cast throws if the
        /// caravan is not a T.
        /// </summary>
        private T SpawnCaravan<T>(ICaravan caravan)
        {
            OnCaravanCreated?.Invoke(caravan);
            Caravans.Add(caravan);
            caravan.OnDestroyedAsObservable().Subscribe(c => _caravansToRemove.Add(c)).AddToScene();
            return (T) caravan;
        }

        public void Save()
        {
            // The repository is cleared first, so caravans removed since the last save are not
            // written again.
            _caravanRepository.RemoveAll();
            
            Caravans.OfType<OutpostCaravan>().ForEach(c => _caravanRepository.OutpostCaravans.Save(c.ToDto()));
            Caravans.OfType<TradeCaravan>().ForEach(c => _caravanRepository.TradeCaravans.Save(c.ToDto()));
        }

        public void Load()
        {
            _caravanRepository.OutpostCaravans.FindAll().ForEach(dto =>
            {
                var caravan = _caravanFactory.NewCaravan(dto);
                SpawnCaravan<OutpostCaravan>(caravan);
            });
            
            _caravanRepository.TradeCaravans.FindAll().ForEach(dto =>
            {
                var caravan = _caravanFactory.NewCaravan(dto);
                SpawnCaravan<TradeCaravan>(caravan);
            });
        }

        /// <summary>
        /// Base capacity plus the modifier offset: base 4 with offset 2 gives 6.
        /// </summary>
        public int OutpostCaravanCapacity => _caravansBalancing.Outpost.Capacity + _caravansModifiers.OutpostCaravanModifiers.CapacityOffset;
    }
}
