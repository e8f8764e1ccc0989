/*
 * Base for all the tile kinds here. It holds position, style, biome, resources, exploration,
 * water, height and hole state, tracks animals, an optional building and an optional locust hive,
 * and links to neighbouring tiles. Resource growth is blocked through callbacks whenever a
 * building or hive is present. Subclasses supply the type, the DTO conversion and the light
 * requirement, and may tighten CanBeMovedOnBy. Neighbours arrive through AddNeighbouringTile,
 * light is wired by InitializeLightModifiers, and Tick advances the resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Tiles;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Area;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Locust.Hives;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Tiles.GrowingResources.TileResources;
using RALVALOR.Core.Util.UniRx;
using RALVALOR.Core.Models.Tiles.Water;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using UniRx;

namespace RALVALOR.Core.Models.Tiles {
    public abstract class Tile : ITile, ITickable, IHasLightable, IHasHoverable {
        /// <summary>
        /// Kept sorted by animal Id after every add, so Animals has a stable order.
        /// </summary>
        private readonly List<IAnimal> _animals = new();
        private Optional<IBuilding> _building;
        private readonly TileModifiers _modifiers;
        public abstract TileType Type { get; }
        public abstract TileDto ToDto();
        public ICanShowBuildingArea BuildingArea { get; } = new CanShowBuildingArea();
        public ICanShowIfBuildingCanBePlaced BuildingCanBePlaced { get; } = new CanShowIfBuildingCanBePlaced();

        /// <summary>
        /// Filled only by AddNeighbouringTile and never contains this tile itself.
        /// </summary>
        public IList<ITile> NeighbouringTilesExclusive { get; } = new List<ITile>();
        public ILightable Lightable { get; } = new Lightable();
        public IHoverable Hoverable { get; } = new Hoverable();

        /// <summary>
        /// Raised by the Building setter only when a building is set, never when one is cleared.
        /// </summary>
        public event BuildingPlacedOnTileHandler OnBuildingPlacedOnTile;

        private TileHoleState _holeState;
         public event HoleMadeHandler OnHoleMade;

        protected Tile(
            TileStyle style,
            Biome biome,
            Position position,
            ITileResources tileResources,
            ITileExploration exploration,
            float heightLevel,
            RALVALOR.Core.Models.Water.WaterLevel waterLevel,
            int waterCreatedAtTick,
            bool waterHasSpawned,
            TileModifiers modifiers,
            TileHoleState holeState
        ) {
            Style = style;
            Biome = biome;
            Position = position;
            Resources = tileResources;
            // Each lambda reads ResourceCanSpawn on every call, so placing or removing a building
            // or locust hive later changes growth without re-wiring.
            Resources.Trees.SomethingPreventsGrowth = () => !ResourceCanSpawn;
            Resources.Mushrooms.SomethingPreventsGrowth = () => !ResourceCanSpawn;
            Resources.Poppies.SomethingPreventsGrowth = () => !ResourceCanSpawn;
            Resources.Toads.SomethingPreventsGrowth = () => !ResourceCanSpawn;
            Exploration = exploration;
            HeightLevel = heightLevel;
            // Water state gets its own object, built from the saved level, creation tick and spawn
            // flag.
            TileWater = new TileWater(position, waterLevel, waterCreatedAtTick, waterHasSpawned);
            _modifiers = modifiers;
            // Assigned through the property, which compares against the default state. No handler
            // can be subscribed yet, so OnHoleMade reaches no listeners here.
            HoleState = holeState;
        }

        public QuadrantId QuadrantId { get; set; }
        public bool IsExplored => Exploration.Status != TileExplorationStatus.Hidden;
        public bool IsVisible => Exploration.Status == TileExplorationStatus.Visible;
        public ITileResources Resources { get; }
        public IReadOnlyList<IAnimal> Animals => _animals;

        public void AddAnimal(IAnimal animal) {
            _animals.Add(animal);
            // Re-sorting after each add keeps the iteration order independent of arrival order.
            // Adding the same animal twice is not rejected.
            _animals.Sort((a, b) => a.Id.CompareTo(b.Id));
        }

        public bool RemoveAnimal(IAnimal animal) {
            // Returns false when the animal was not on this tile; the remaining list stays sorted.
            return _animals.Remove(animal);
        }

        public TileStyle Style { get; }
        public Biome Biome { get; }
        public Position Position { get; }
        public IMovementCosts MovementCosts { get; set; }
        public IWaterMovementCosts WaterMovementCosts { get; set; }

        public Optional<IBuilding> Building {
            get => _building;
            set {
                // Replacing one building with another throws. Assigning an empty Optional clears
                // the building first; that succeeds and raises no event.
                if (_building.IsPresent && value.IsPresent) {
                    throw new ArgumentException(
                        $"Can not place building on {Position} because its taken by {_building}"
                    );
                }

                _building = value;
                if (_building.IsPresent) {
                    OnBuildingPlacedOnTile?.Invoke(_building.Value);
                }
            }
        }

        /// <summary>
        /// Checks Agent, then caravan, then animal assignability, and stops at the first match. A
        /// type matching none of these may always move here. Agents and caravans ask the building's
        /// type whether this position, relative to the building centre, is walkable for them.
        /// Animals need a tile with no building at all.
        /// </summary>
        public virtual bool CanBeMovedOnBy<T>() where T : ISubject {
            if (typeof(Agents.Agent).IsAssignableFrom(typeof(T))) {
                if (_building.IsEmpty) {
                    return true;
                }

                var building = _building.Value;
                return building.Type.CanByWalkedOnByAgent(building.Center, Position);
            }

            if (typeof(Caravan.ICaravan).IsAssignableFrom(typeof(T))) {
                if (_building.IsEmpty) {
                    return true;
                }

                var building = _building.Value;
                return building.Type.CanByWalkedOnByCaravan(building.Center, Position);
            }

            if (typeof(IAnimal).IsAssignableFrom(typeof(T))) {
                return _building.IsEmpty;
            }

            return true;
        }

        public void AddNeighbouringTile(ITile tile) {
            NeighbouringTilesExclusive.Add(tile);
            // Also registers the neighbour's resources with this tile's resources. The link is
            // one-way: the neighbour does not gain this tile.
            Resources.AddNeighbouringResources(tile.Resources);
        }

        /// <summary>
        /// Built anew on each access, with this tile last.
        /// </summary>
        public IEnumerable<ITile> NeighbouringTilesInclusive => NeighbouringTilesExclusive.Append(this);

        public ITileExploration Exploration { get; }
        public float HeightLevel { get; }
        public ITileWater TileWater { get; }

        /// <summary>
        /// Spawns fresh water if no neighbour would hold water; otherwise the existing level is
        /// raised. A tile with no neighbours also spawns, since All is true for an empty list.
        /// </summary>
        public void RaiseOrSpawnWater(int tick) {
            if (NeighbouringTilesExclusive.All(
                    t => t.TileWater.WouldBeWaterLevel == WaterLevel.None
                )) {
                TileWater.Spawn(tick);
                return;
            }

            TileWater.Raise(tick);
        }

        public void InitializeLightModifiers() {
            // If this tile type has no light modification, nothing is subscribed and the tile
            // light stays untouched.
            var lightModifier = _modifiers.GetLightModificationFor(Type);
            if (lightModifier == null) {
                return;
            }

            // Emits GetLightFor when the requirement holds, else 0. The value is recomputed when
            // the requirement changes or the modifier reports a change. It is written and
            // committed only when it differs from the current TileLight. The subscription lives
            // with the scene, so each call adds another subscription.
            MeetsRequirementForLight
                .DistinctUntilChanged()
                .CombineLatest(
                    lightModifier.OnChangedAsObservable(),
                    (meetsRequirements, _) => meetsRequirements
                )
                .Select(
                    meetsRequirements => meetsRequirements
                        ? _modifiers.GetLightFor(Type)
                        : 0
                )
                .Where(light => Lightable.TileLight != light)
                .Subscribe(
                    light => {
                        Lightable.TileLight = light;
                        Lightable.Commit();
                    }
                )
                .AddToSceneAndForget();
        }

        public Optional<ILocustHive> LocustHive { get; set; }

        public TileHoleState HoleState {
            get => _holeState;
            set {
                // Assigning the same state does nothing. Any real change, whether into or out of a
                // hole, raises OnHoleMade.
                if (value == _holeState) {
                    return;
                }
                _holeState = value;
                OnHoleMade?.Invoke(this);
            }
        }

        /// <summary>
        /// The default never meets the requirement, so base tiles get light 0 from
        /// InitializeLightModifiers.
        /// </summary>
        protected virtual IObservable<bool> MeetsRequirementForLight => Observable.Return(false);

        private bool ResourceCanSpawn => Building.IsEmpty && LocustHive.IsEmpty;

        /// <summary>
        /// Only the resources tick here; water and exploration are not advanced.
        /// </summary>
        public void Tick(Tick tick) {
            Resources.Tick(tick);
        }
    }
}
