/*
 * Keeps the placed buildings, registers each on the tile service, and maintains a lookup from each
 * building's runtime type and every interface it implements to the buildings of that kind.
 * Placement goes through the factory, optional tile checks, tile registration, then cache rebuild
 * and collection add under a lock, and finally the building's own Place call. Removal runs only
 * through the destroyed-building subscription set up in Initialize, which updates the cache and
 * collection under the same lock and then raises OnBuildingDestroyed. A TheFire instance is
 * recorded once and announced through OnTheFirePlaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Buildings
{
    using Types;

    public class BuildingService : IBuildingService, ITheFireService, IInitializable
    {
        public event TheFirePlacedHandler OnTheFirePlaced;
        public event BuildingDestroyedHandler OnBuildingDestroyed;

        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(BuildingService));

        /// <summary>
        /// Replaced wholesale on every add or removal rather than edited in place, so each change
        /// costs work proportional to all buildings.
        /// </summary>
        private IDictionary<Type, IList<IBuilding>> _buildingTypes = new Dictionary<Type, IList<IBuilding>>();

        private readonly IReactiveCollection<IBuilding> _buildings = new ReactiveCollection<IBuilding>();

        private readonly ITileService _tileService;
        private readonly IBuildingFactory _buildingFactory;

        [Inject]
        public BuildingService(ITileService tileService, IBuildingFactory buildingFactory)
        {
            _tileService = tileService;
            _buildingFactory = buildingFactory;
        }

        public int Count => _buildings.Count;

        public IObservable<TValue> Observe<TValue>(Func<IBuilding, IObservable<TValue>> observeFunc) =>
            this._buildings.Observe(observeFunc);

        private TheFire _theFire;

        /// <summary>
        /// The setter raises OnTheFirePlaced with the new value and is used only by the two
        /// factory-based placement methods.
        /// </summary>
        public TheFire TheFire
        {
            get => _theFire;
            private set
            {
                _theFire = value;
                OnTheFirePlaced?.Invoke(value);
            }
        }

        public T PlaceBuilding<T>(Position center, QuadrantId quadrantId, int? id = null) where T : Building
        {
            var building = _buildingFactory.Create<T>(center, quadrantId, id);
            PlaceBuilding(building);

            // Only the first TheFire is stored and announced; any later one makes this throw
            // ArgumentException.
            if (building is TheFire fire)
            {
                if (TheFire != null)
                {
                    throw new ArgumentException("TheFire can only be placed once");
                }

                TheFire = fire;
            }

            return building;
        }

        /// <summary>
        /// Same flow as the method above but with tile checks skipped, and the quadrant defaults to
        /// Center.
        /// </summary>
        public T PlaceBuildingUnconditionally<T>(Position center, QuadrantId quadrantId = QuadrantId.Center, int? id = null)
            where T : Building
        {
            var building = _buildingFactory.Create<T>(center, quadrantId, id);
            PlaceBuilding(building, skipChecks: true);

            if (building is TheFire fire)
            {
                if (TheFire != null)
                {
                    throw new ArgumentException("TheFire can only be placed once");
                }

                TheFire = fire;
            }
            
            return building;
        }

        public void PlaceBuilding<T>(T building, bool skipChecks = false) where T : IBuilding
        {
            if (!skipChecks && !BuildingCanBePlaced(building))
            {
                // Adds a suffix naming the building already on the center tile, or an empty suffix
                // when that tile has none.
                var occupied = _tileService.Get(building.Center).Building.Map(b => $", a {b.Type} is already there").OrElse("");
                throw new ArgumentException($"Building of type {building.Type} can't be placed on {string.Join(", ", building.Positions)}{occupied}");
            }

            Logger.LogInfo($"Placed {building}");

            _tileService.PlaceBuilding(building);

            lock (this._buildings)
            {
                // The cache is rebuilt from the collection plus the new building before it is
                // added, so both agree once the lock is released.
                UpdateBuildingTypeCache(addedBuilding: building);
                this._buildings.Add(building);
            }

            // Runs last, after the building is already on its tiles and findable by type.
            building.Place();
        }

        public void ForEach(Action<IBuilding> action)
        {
            lock (this._buildings)
            {
                this._buildings.ForEach(action);
            }
        }

        public IEnumerable<T> GetBuildingsOfType<T>() where T : IBuilding
        {
            // Lookup is by exact key, so T must be the runtime class or one of its interfaces; a
            // base class that is neither is not a key and yields an empty result.
            if (!_buildingTypes.TryGetValue(typeof(T), out var buildingsOfType))
            {
                return Enumerable.Empty<T>();
            }

            // The cast is lazy over the list held at call time, and no lock is taken here.
            return buildingsOfType.Cast<T>();
        }

        public IEnumerable<T> GetDestroyableBuildingsOfType<T>() where T : IBuilding
        {
            // Keeps only buildings that implement IDestroyableBuilding and report CanBeDestroyed
            // as true when the result is enumerated.
            return GetBuildingsOfType<T>().Where(building => building is IDestroyableBuilding { CanBeDestroyed: true });
        }

        public int CountBuildingsOfType(BuildingType buildingType)
        {
            var type = buildingType.ToType();

            if (_buildingTypes.TryGetValue(type, out var buildingsOfType))
            {
                return buildingsOfType.Count;
            }

            return 0;
        }

        public IEnumerable<IBuilding> GetBuildingsInQuadrant(QuadrantId quadrantId)
        {
            lock (this._buildings)
            {
                // Where is deferred, so the filter runs when the caller enumerates, after this
                // lock has been released.
                return this._buildings.Where(building => building.QuadrantId == quadrantId);
            }
        }

        public void Initialize()
        {
            this._buildings.Observe(b => b.OnDestroyedAsObservable())
                .Subscribe(building =>
                {
                    // Cache rebuild happens before removal, excluding the destroyed building, so
                    // the cache and collection match; the event is raised outside the lock.
                    lock (this._buildings)
                    {
                        UpdateBuildingTypeCache(removedBuilding: building);
                        this._buildings.Remove(building);
                    }

                    OnBuildingDestroyed?.Invoke(building);
                })
                .AddToScene();
        }

        private bool BuildingCanBePlaced(IBuilding building) =>
            building.Positions.All(p => BuildingCanBePlacedAt(p, building));

        /// <summary>
        /// A position passes only if its tile exists and the building type accepts that tile; one
        /// failing position rejects the whole building.
        /// </summary>
        private bool BuildingCanBePlacedAt(Position position, IBuilding building) =>
            _tileService.Exists(position) &&
            building.Type.CanBePlacedAt(_tileService.Get(position));

        private void UpdateBuildingTypeCache(IBuilding addedBuilding = null, IBuilding removedBuilding = null)
        {
            var modifiedBuildings =
                addedBuilding != null
                    ? this._buildings.Concat(new[] { addedBuilding })
                    : this._buildings;

            // On removal the sequence becomes the collection minus the removed building, so an
            // addedBuilding passed in the same call is not included.
            if (removedBuilding != null)
            {
                modifiedBuildings = this._buildings.Where(building => building != removedBuilding);
            }

            this._buildingTypes =
                modifiedBuildings
                    .SelectMany(building =>
                    {
                        var buildingType = building.GetType();

                        // Each building is paired with each of its interfaces and with its runtime
                        // type, so a class implementing two interfaces is listed under three keys.
                        var interfaces = buildingType
                            .GetInterfaces()
                            .Select(t => Tuple.Create(t, building))
                            .ToList();

                        var tuple = Tuple.Create(buildingType, building);
                        interfaces.Add(tuple);

                        return interfaces;
                    }).GroupBy(tuple => tuple.Item1)
                    .ToDictionary(entry => entry.Key, entry => entry.Select(t => t.Item2).ToList() as IList<IBuilding>);
        }
    }
}
