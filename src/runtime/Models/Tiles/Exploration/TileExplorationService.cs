/*
 * Keeps the fog-of-war state for every map position and keeps it in step with game events. The
 * tile-placed handler in Initialize copies each tile's exploration status into three public status
 * sets (hidden, explored, visible) and then builds two frontier sets from neighbour membership.
 * After that, handlers for agents, buildings, caravans and the monument add and remove
 * per-position reference counts in a permanent-visibility map, exploring hidden tiles where the
 * rules allow. A visible position with no count sits in a temporary set; Tick advances those tiles
 * each tick and moves any that leave Visible back to explored, hiding their animals. Adding or
 * removing a count throws while no tiles are loaded, so events that reach those paths must come
 * after tile placement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Monument;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Sectors;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.Collections;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Tiles.Exploration {
    /// <summary>
    /// Tick is driven through the game-time ITickable interface, and Initialize runs through
    /// Zenject's IInitializable after construction to wire up every event subscription.
    /// </summary>
    public class TileExplorationService : ITileExplorationService, RALVALOR.Core.Time.ITickable, IInitializable {
        /// <summary>
        /// Number of live sources (agent, building, caravan or monument footprints) covering each
        /// position. The position stays visible while its count is at least one. For example, two
        /// agents whose radii overlap on a position give it a count of 2, and it stays visible
        /// after one of them leaves.
        /// </summary>
        private readonly IDictionary<Position, int> _permanentlyVisiblePositions = new Dictionary<Position, int>();
        /// <summary>
        /// Visible positions with no permanent count. Tick polls their tile exploration each tick
        /// and demotes them to explored once the tile reports it is no longer Visible.
        /// </summary>
        private readonly ISet<Position> _temporaryVisiblePositions = new HashSet<Position>();
        private readonly IMapShapeService _mapShapeService;
        private readonly ITileService _tileService;
        private readonly IBuildingService _buildingService;
        private readonly IAgentService _agentService;
        private readonly IAnimalService _animalService;
        private readonly ICaravanService _caravanService;
        private readonly ISectorExplorationService _sectorExplorationService;
        private readonly IMonumentService _monumentService;

        /// <summary>
        /// Radius recorded when an agent spawned, reappeared or last moved. Moves and
        /// disappearances release the circle that was actually counted, even if ExploreRadius has
        /// changed since. The indexer lookups need the spawn event to have run first for that agent
        /// id.
        /// </summary>
        private readonly IDictionary<int, int> _agentExploreRadius = new Dictionary<int, int>();

        /// <summary>
        /// The three status sets mirror tile statuses. Explore, Hide and MakeVisible each add a
        /// position to one set and remove it from the others.
        /// </summary>
        public ISet<Position> HiddenPositions { get; } = new HashSet<Position>().DetectRaceConditions();
        public ISet<Position> ExploredPositions { get; } = new HashSet<Position>().DetectRaceConditions();
        public ISet<Position> VisiblePositions { get; } = new HashSet<Position>().DetectRaceConditions();
        /// <summary>
        /// Frontier sets are derived, not set directly. UpdateNeighbouringCollections recomputes
        /// membership for a changed position and its neighbours.
        /// </summary>
        public ISet<Position> HiddenPositionsNextToExploredOrVisible { get; } = new HashSet<Position>().DetectRaceConditions();
        public ISet<Position> HiddenOrExploredPositionsNextToVisible { get; } = new HashSet<Position>().DetectRaceConditions();

        public IEnumerable<Position> AllPositions => _mapShapeService.Shape.Positions;

        public event ExplorationReadyHandler? OnExplorationReady;

        public event ExplorationStatusChangedHandler? OnExplorationStatusChanged;

        [Inject]
        public TileExplorationService(IMapShapeService mapShapeService, ITileService tileService, IBuildingService buildingService,
            IAgentService agentService, IAnimalService animalService,  ICaravanService caravanService, ISectorExplorationService sectorExplorationService,
            IMonumentService monumentService) {
            _mapShapeService = mapShapeService;
            _tileService = tileService;
            _buildingService = buildingService;
            _agentService = agentService;
            _animalService = animalService;
            _caravanService = caravanService;
            _sectorExplorationService = sectorExplorationService;
            _monumentService = monumentService;
        }

        /// <summary>
        /// Counts the quadrant's positions that are explored or visible, by testing for absence
        /// from the hidden set.
        /// </summary>
        public int GetExplorationCount(QuadrantId quadrantId) =>
            _mapShapeService.Shape.GetQuadrant(quadrantId).Positions.Count(position => !HiddenPositions.Contains(position));

        /// <summary>
        /// Used only by the initial load to put each tile into the set that matches its current
        /// status. Any other status value throws.
        /// </summary>
        private ISet<Position> GetPositions(ITile tile) =>
            tile.Exploration.Status switch {
                TileExplorationStatus.Hidden => HiddenPositions,
                TileExplorationStatus.Explored => ExploredPositions,
                TileExplorationStatus.Visible => VisiblePositions,
                _ => throw new ArgumentOutOfRangeException()
            };

        public void Initialize() {
            // The first pass fills the status sets, clears AllNeighboursAreHidden around visible
            // tiles, and registers every visible tile as temporary. Starting visible tiles
            // therefore fade unless a source later adds a count for them.
            _tileService.OnAllTilesPlacedAsObservable().SmartObserveOnMainThread().Subscribe(_ => {
                foreach (ITile tile in _tileService.Tiles) {
                    GetPositions(tile).Add(tile.Position);

                    if (tile.Exploration.Status == TileExplorationStatus.Visible) {
                        foreach (ITile tileNextToVisible in tile.NeighbouringTilesExclusive) {
                            tileNextToVisible.Exploration.AllNeighboursAreHidden = false;
                        }

                        _temporaryVisiblePositions.Add(tile.Position);
                    }
                }

                // The frontier sets need neighbours' set membership, so they are built in a second
                // pass once every tile has been sorted.
                foreach (ITile tile in _tileService.Tiles) {
                    UpdateNeighbouringCollections(tile.Position);
                }

                OnExplorationReady?.Invoke();
            }).AddToScene();

            _agentService.OnAgentMovedWithoutCurrentAsObservable().SmartObserveOnMainThread().Subscribe(tuple => {
                (Agent agent, Movement movement) = tuple;

                int radius = 0;

                // The new radius is read inside the agent's ModificationsContext.Run rather than
                // directly.
                agent.ModificationsContext.Run(() => radius = agent.ExploreRadius);

                // Stores the new radius now so the next move releases the circle added with it.
                int oldRadius = _agentExploreRadius[agent.Id];
                _agentExploreRadius[agent.Id] = radius;

                // Releases only positions in the old circle that the new circle does not cover.
                // With both radii at 2 and a one-step move, positions at distance 2 from From and
                // 3 from To are released, while the overlap keeps its count instead of dropping
                // and rising again.
                foreach (Position position in movement.From.WithinDistance(oldRadius)) {
                    if (position.DistanceTo(movement.To) > radius) {
                        RemoveFromPermanentlyVisible(position);
                    }
                }

                // Skips positions the old circle already counted, so each position gains at most
                // one count per move.
                foreach (Position position in movement.To.WithinDistance(radius)) {
                    if (position.DistanceTo(movement.From) <= oldRadius) {
                        continue;
                    }

                    // Only hidden tiles in the agent's own quadrant are explored. Positions
                    // outside that quadrant still gain a count but become visible only if they are
                    // already explored. Explore runs before the count is added, so a hidden tile
                    // passes hidden to explored to visible and raises two status events.
                    if (_tileService.Exists(position) && _tileService.Get(position).QuadrantId == agent.QuadrantId && HiddenPositions.Contains(position)) {
                        Explore(position);
                    }

                    AddToPermanentlyVisible(position);
                }
            }).AddToScene();

            _animalService.OnAnimalMovedObservable().SmartObserveOnMainThread().Subscribe(tuple => {
                (IAnimal animal, Movement movement) = tuple;

                // Animals are shown only when they land on a visible tile, and are hidden on
                // explored or hidden ones.
                if (_tileService.Get(movement.To).Exploration.Status == TileExplorationStatus.Visible) {
                    animal.Visibility.Show();
                } else {
                    animal.Visibility.Hide();
                }
            }).AddToScene();

            _animalService.OnAnimalSpawnedAsObservable().SmartObserveOnMainThread().Subscribe(animal => {
                if (_tileService.Get(animal.CurrentPosition).Exploration.Status == TileExplorationStatus.Visible) {
                    animal.Visibility.Show();
                } else {
                    animal.Visibility.Hide();
                }
            }).AddToScene();
            
            // Spawning counts the agent's full circle at its current position and records the
            // radius used.
            _agentService.OnAgentSpawnedAsObservable().SmartObserveOnMainThread().Subscribe(agent => {
                int radius = agent.ExploreRadius;
                _agentExploreRadius[agent.Id] = radius;

                foreach (Position position in agent.CurrentPosition.WithinDistance(radius)) {
                    AddToPermanentlyVisible(position);
                }
            }).AddToScene();

            _agentService.OnAgentDisappearedAsObservable().SmartObserveOnMainThread().Subscribe(tuple => {
                (Agent agent, _) = tuple;

                // Uses the recorded radius rather than the agent's current one, so the release
                // matches what was counted.
                int radius = _agentExploreRadius[agent.Id];

                foreach (Position position in agent.CurrentPosition.WithinDistance(radius)) {
                    RemoveFromPermanentlyVisible(position);
                }
            }).AddToScene();

            _agentService.OnAgentReappearedAsObservable().SmartObserveOnMainThread().Subscribe(tuple => {
                (Agent agent, _) = tuple;

                int radius = agent.ExploreRadius;
                _agentExploreRadius[agent.Id] = radius;

                foreach (Position position in agent.CurrentPosition.WithinDistance(radius)) {
                    AddToPermanentlyVisible(position);
                }
            }).AddToScene();
            
            _buildingService.OnBuildingPlacedAsObservable().SmartObserveOnMainThread().Subscribe(building => {
                // Buildings explore hidden footprint positions in their own quadrant before
                // counting them, the same as agents do.
                foreach (Position position in building.ExploredPositions) {
                    if (_tileService.Exists(position) && _tileService.Get(position).QuadrantId == building.QuadrantId && HiddenPositions.Contains(position)) {
                        Explore(position);
                    }

                    AddToPermanentlyVisible(position);
                }
            }).AddToScene();
            
            _buildingService.OnBuildingDestroyedAsObservable().SmartObserveOnMainThread().Subscribe(building => {
                foreach (Position position in building.ExploredPositions) {
                    RemoveFromPermanentlyVisible(position);
                }
            }).AddToScene();
            
            _caravanService.OnCaravanMovedWithoutCurrentAsObservable().SmartObserveOnMainThread().Subscribe(tuple => {
                (ICaravan caravan, Movement movement) = tuple;

                // Caravans keep no stored radius. Both circles use the current ExploreRadius, so a
                // radius change between moves would release a different circle than the one
                // counted.
                int exploreRadius = caravan.ExploreRadius;

                foreach (Position position in movement.From.WithinDistance(exploreRadius)) {
                    if (position.DistanceTo(movement.To) > exploreRadius) {
                        RemoveFromPermanentlyVisible(position);
                    }
                }

                foreach (Position position in movement.To.WithinDistance(exploreRadius)) {
                    if (position.DistanceTo(movement.From) <= exploreRadius) {
                        continue;
                    }

                    // Unlike agents and buildings, caravans explore hidden tiles in any quadrant.
                    if (_tileService.Exists(position) && HiddenPositions.Contains(position)) {
                        Explore(position);
                    }

                    AddToPermanentlyVisible(position);
                }
            }).AddToScene();

            _caravanService.OnCaravanCreatedAsObservable().SmartObserveOnMainThread().Subscribe(caravan => {
                int radius = caravan.ExploreRadius;

                foreach (Position position in caravan.CurrentPosition.WithinDistance(radius)) {
                    AddToPermanentlyVisible(position);
                }
            }).AddToScene();

            // Releases the circle around the caravan's current position using its current radius.
            _caravanService.OnCaravanDestroyedAsObservable().SmartObserveOnMainThread().Subscribe(caravan => {
                int radius = caravan.ExploreRadius;

                foreach (Position position in caravan.CurrentPosition.WithinDistance(radius)) {
                    RemoveFromPermanentlyVisible(position);
                }
            }).AddToScene();
            
            _sectorExplorationService.OnSectorExploredAsObservable().SmartObserveOnMainThread().Subscribe(explorationResult => {
                foreach (Position position in explorationResult.ExploredPositions) {
                    // Sector results become temporarily visible, so they fade through Tick unless
                    // a source also counts them.
                    MakeTemporaryVisible(position, false);
                }
            }).AddToScene();

            _monumentService.OnMonumentCreatedAsObservable().SmartObserveOnMainThread().Subscribe(_ => {
                // The monument is read from the service's current value when the creation event
                // fires, not from the event payload.
                IMonument monument = _monumentService.Monument.Value;

                foreach (Position position in monument.Positions.AllPositions) {
                    if (_tileService.Exists(position) && HiddenPositions.Contains(position)) {
                        Explore(position);
                    }

                    AddToPermanentlyVisible(position);
                }
            }).AddToScene();
        }

        public void Tick(Tick tick) {
            // Returning early avoids scheduling main-thread work on ticks with nothing to fade.
            if (_temporaryVisiblePositions.Count == 0) {
                return;
            }
            
            MainThreadRunner.Run(() => {
                // Positions are collected first and removed afterwards, because removing from the
                // set while enumerating it would throw.
                IList<Position>? positionsToExplored = null;
            
                foreach (Position position in _temporaryVisiblePositions) {
                    ITileExploration exploration = _tileService.Get(position).Exploration;

                    // Advancing the tile's own exploration is what eventually changes its status
                    // away from Visible.
                    exploration.Tick(tick);

                    if (exploration.Status == TileExplorationStatus.Visible) {
                        continue;
                    }

                    (positionsToExplored ??= new List<Position>()).Add(position);
                }

                if (positionsToExplored is not null) {
                    foreach (Position position in positionsToExplored) {
                        _temporaryVisiblePositions.Remove(position);
                        // A fading position moves from visible to explored. The hidden set is not
                        // touched, since temporary positions are already out of it.
                        VisiblePositions.Remove(position);
                        ExploredPositions.Add(position);
                        UpdateNeighbouringCollections(position);
                    
                        OnExplorationStatusChanged?.Invoke(new ExplorationStatusChangedResult(position, TileExplorationStatus.Visible, TileExplorationStatus.Explored));

                        HideAnimals(position);
                    }
                }
            });
        }

        /// <summary>
        /// A permanently counted position skips explored and goes straight to visible, and it is
        /// dropped from temporary tracking so Tick will not fade it. Otherwise the tile becomes
        /// explored, and the event always reports Hidden as the old status.
        /// </summary>
        public void Explore(Position position, bool animateUncover = false) {
            if (_permanentlyVisiblePositions.ContainsKey(position)) {
                _temporaryVisiblePositions.Remove(position);
                MakeVisible(position, animateUncover);
                return;
            }

            ExploreTile(position);
            HiddenPositions.Remove(position);
            ExploredPositions.Add(position);
            VisiblePositions.Remove(position);
            UpdateNeighbouringCollections(position);
            
            OnExplorationStatusChanged?.Invoke(new ExplorationStatusChangedResult(position, TileExplorationStatus.Hidden, TileExplorationStatus.Explored, animateUncover));
        }

        /// <summary>
        /// Hiding discards the position's whole count, not one reference. A later release for it
        /// then returns early, and a later add starts again at 1 but does not reveal it while it is
        /// still hidden.
        /// </summary>
        public void Hide(Position position) {
            if (_permanentlyVisiblePositions.ContainsKey(position)) {
                _permanentlyVisiblePositions.Remove(position);
            }

            if (_temporaryVisiblePositions.Contains(position)) {
                _temporaryVisiblePositions.Remove(position);
            }

            ITile tile = _tileService.Get(position);
            TileExplorationStatus oldStatus = tile.Exploration.Status;
            
            tile.Exploration.Hide();

            HiddenPositions.Add(position);
            ExploredPositions.Remove(position);
            VisiblePositions.Remove(position);
            UpdateNeighbouringCollections(position);
            
            OnExplorationStatusChanged?.Invoke(new ExplorationStatusChangedResult(position, oldStatus, TileExplorationStatus.Hidden));
        }

        public void MakeTemporaryVisible(Position position, bool animateUncover = false) {
            // Does nothing for a position that is already visible, even if it is only temporarily
            // visible.
            if (VisiblePositions.Contains(position)) {
                return;
            }

            // A counted position is made visible without joining the temporary set, because its
            // count keeps it visible.
            if (_permanentlyVisiblePositions.ContainsKey(position)) {
                MakeVisible(position, animateUncover);
                return;
            }

            MakeVisible(position, animateUncover);

            _temporaryVisiblePositions.Add(position);
        }

        private void MakeVisible(Position position, bool animateUncover) {
            MakeTileVisible(position);
            ShowAnimals(position);
            
            // The old status comes from set membership, so it must be read before the set updates
            // below.
            TileExplorationStatus oldStatus = ExploredPositions.Contains(position) ? TileExplorationStatus.Explored : TileExplorationStatus.Hidden;
            
            HiddenPositions.Remove(position);
            ExploredPositions.Remove(position);
            VisiblePositions.Add(position);
            UpdateNeighbouringCollections(position);
            
            OnExplorationStatusChanged?.Invoke(new ExplorationStatusChangedResult(position, oldStatus, TileExplorationStatus.Visible, animateUncover));
        }

        /// <summary>
        /// Neighbours are recomputed too, because their frontier membership depends on this
        /// position's set.
        /// </summary>
        private void UpdateNeighbouringCollections(Position position) {
            UpdateNeighbouringCollectionsFor(position);

            for (int i = 0; i < position.NeighbouringPositions.Count; i++) {
                UpdateNeighbouringCollectionsFor(position.NeighbouringPositions[i]);
            }
        }

        private void UpdateNeighbouringCollectionsFor(Position position) {
            // Frontier membership is computed from scratch each time, so calling this repeatedly
            // for the same position gives the same result.
            if ((HiddenPositions.Contains(position) || ExploredPositions.Contains(position)) && IsNextToVisible(position)) {
                HiddenOrExploredPositionsNextToVisible.Add(position);
            } else {
                HiddenOrExploredPositionsNextToVisible.Remove(position);
            }

            if (HiddenPositions.Contains(position) && IsNextToExploredOrVisible(position)) {
                HiddenPositionsNextToExploredOrVisible.Add(position);
            } else {
                HiddenPositionsNextToExploredOrVisible.Remove(position);
            }
        }

        private bool IsNextToVisible(Position position) {
            for (int i = 0; i < position.NeighbouringPositions.Count; i++) {
                Position neighbouringPosition = position.NeighbouringPositions[i];

                if (VisiblePositions.Contains(neighbouringPosition)) {
                    return true;
                }
            }

            return false;
        }

        private bool IsNextToExploredOrVisible(Position position) {
            for (int i = 0; i < position.NeighbouringPositions.Count; i++) {
                Position neighbouringPosition = position.NeighbouringPositions[i];

                if (VisiblePositions.Contains(neighbouringPosition) || ExploredPositions.Contains(neighbouringPosition)) {
                    return true;
                }
            }

            return false;
        }

        private void RemoveFromPermanentlyVisible(Position position) {
            // Release and add both need the tile set loaded. Positions outside the map are then
            // ignored silently.
            if (_tileService.Tiles.Count == 0) {
                throw new InvalidOperationException("Tiles must be loaded before");
            }

            if (!_tileService.Exists(position)) {
                return;
            }

            if (!_permanentlyVisiblePositions.TryGetValue(position, out int count)) {
                return;
            }

            // Decrements while other sources remain. At the last release, a visible position is
            // handed to the temporary set so Tick fades it instead of hiding it at once.
            if (count > 1) {
                _permanentlyVisiblePositions[position]--;
                return;
            }

            _permanentlyVisiblePositions.Remove(position);

            if (VisiblePositions.Contains(position)) {
                _temporaryVisiblePositions.Add(position);
            }
        }

        private void AddToPermanentlyVisible(Position position) {
            if (_tileService.Tiles.Count == 0) {
                throw new InvalidOperationException("Tiles must be loaded before");
            }

            if (!_tileService.Exists(position)) {
                return;
            }

            // A counted position must not fade, so any temporary tracking is cancelled.
            _temporaryVisiblePositions.Remove(position);

            if (_permanentlyVisiblePositions.TryGetValue(position, out int value)) {
                _permanentlyVisiblePositions[position] = value + 1;
            } else {
                _permanentlyVisiblePositions.Add(position, 1);
            }

            // Only explored positions are promoted to visible here. Hidden ones stay hidden until
            // a caller runs Explore, which is why callers explore first, and already visible ones
            // are left as they are.
            if (ExploredPositions.Contains(position)) {
                MakeVisible(position, false);
            }
        }

        /// <summary>
        /// Besides changing the tile's status, clears AllNeighboursAreHidden on each neighbour so
        /// they know an uncovered tile is next to them.
        /// </summary>
        private void MakeTileVisible(Position position) {
            ITile tile = _tileService.Get(position);

            tile.Exploration.MakeVisible();

            foreach (ITile neighbourTile in tile.NeighbouringTilesExclusive) {
                neighbourTile.Exploration.AllNeighboursAreHidden = false;
            }
        }

        /// <summary>
        /// Same neighbour flagging as MakeTileVisible, but moves the tile only as far as explored.
        /// </summary>
        private void ExploreTile(Position position) {
            ITile tile = _tileService.Get(position);

            tile.Exploration.Explore();

            foreach (ITile neighbourTile in tile.NeighbouringTilesExclusive) {
                neighbourTile.Exploration.AllNeighboursAreHidden = false;
            }
        }

        private void HideAnimals(Position position) {
            // Every animal standing on the position is hidden once its tile fades from visible to
            // explored.
            foreach (IAnimal animal in _animalService.FindAll(position)) {
                animal.Visibility.Hide();
            }
        }

        private void ShowAnimals(Position position) {
            // Every animal standing on the position is shown as the tile turns visible, matching
            // the rule in the movement and spawn handlers.
            foreach (IAnimal animal in _animalService.FindAll(position)) {
                animal.Visibility.Show();
            }
        }
    }
}
