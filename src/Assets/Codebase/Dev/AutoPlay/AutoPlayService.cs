/*
 * Plays the game on its own, one decision per Tick. Each Tick refreshes the count of existing
 * buildings and raises the build targets by one stage once every current target is met. It then
 * walks a fixed priority list and stops at the first command that reports it acted. Placing a
 * building takes two ticks: PlaceBuilding searches for a valid spot near the fire and queues an
 * action, and on the next tick ApplyAction hovers that spot and places the building. Initialize
 * separately answers every triggered event with a random option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.BuildingsToPlace;
using RALVALOR.Core.Models.Messages.Events;
using RALVALOR.Core.Models.NightHorn;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;
using Random = UnityEngine.Random;

namespace RALVALOR.Core.AutoPlay
{
    public class AutoPlayService : IAutoPlayService, IInitializable
    {
        private readonly IBuildingService _buildingService;
        private readonly ITheFireService _theFireService;
        private readonly IPlaceBuildingService _placeBuildingService;
        private readonly IBuildingToPlaceService _buildingToPlaceService;
        private readonly IPositionService _positionService;
        private readonly IResourceAccountService _resourceAccountService;
        private readonly INightHornAutomationService _nightHornAutomationService;
        private readonly IEventService _eventService;
        /// <summary>
        /// These are queued placements. ApplyAction runs them oldest first, one per tick.
        /// </summary>
        private readonly IList<Action> _actions = new List<Action>();
        /// <summary>
        /// Desired count per building type. Every type starts at zero when first seen, and
        /// AdjustBuildingsCounts raises the counts in stages.
        /// </summary>
        private readonly IDictionary<BuildingType, int> _targetBuildingCounts = new Dictionary<BuildingType, int>();
        /// <summary>
        /// Count of existing buildings per type, rebuilt from the building service on every tick.
        /// </summary>
        private readonly IDictionary<BuildingType, int> _actualBuildingCounts = new Dictionary<BuildingType, int>();

        /// <summary>
        /// Minimum and maximum distance from the fire center for each type's random position, so
        /// candidates lie in a ring. PlaceBuilding looks the type up here, so a type that is not
        /// listed cannot be placed.
        /// </summary>
        private readonly IDictionary<BuildingType, (int Min, int Max)> _buildingDistances =
            new Dictionary<BuildingType, (int Min, int Max)>
            {
                { BuildingType.Stockpile, (3, 3) },
                { BuildingType.LumberCamp, (4, 5) },
                { BuildingType.Granary, (3, 3) },
                { BuildingType.HuntersHall, (5, 5) },
                { BuildingType.Tent, (3, 3) },
                { BuildingType.StonePit, (5, 7) },
                { BuildingType.CropFarm, (4, 7) },
                { BuildingType.CropField, (3, 8) },
                { BuildingType.SpiritLodge, (3, 5) },
                { BuildingType.Beacon, (9, 10) }
            };

        /// <summary>
        /// Wood that must remain after a building's wood cost is paid. It is raised to 80 at the
        /// Beacon stage.
        /// </summary>
        private float _woodToKeep = 30;

        [Inject]
        public AutoPlayService(IBuildingService buildingService, ITheFireService theFireService, IPlaceBuildingService placeBuildingService,
            IBuildingToPlaceService buildingToPlaceService, IPositionService positionService, IResourceAccountService resourceAccountService, INightHornAutomationService nightHornAutomationService,
            IEventService eventService)
        {
            _buildingService = buildingService;
            _theFireService = theFireService;
            _placeBuildingService = placeBuildingService;
            _buildingToPlaceService = buildingToPlaceService;
            _positionService = positionService;
            _resourceAccountService = resourceAccountService;
            _nightHornAutomationService = nightHornAutomationService;
            _eventService = eventService;
        }

        /// <summary>
        /// Counts are refreshed first so the commands see this tick's buildings. The order of
        /// commands sets the priority: queued placement, then turning on night horn automation,
        /// then building types in the listed order.
        /// </summary>
        public void Tick()
        {
            AdjustBuildingsCounts();
            RunCommands(ApplyAction, EnableNightHornAutomation, () => PlaceBuilding(BuildingType.Stockpile),
                () => PlaceBuilding(BuildingType.LumberCamp), () => PlaceBuilding(BuildingType.Granary),
                () => PlaceBuilding(BuildingType.HuntersHall), () => PlaceBuilding(BuildingType.Tent),
                () => PlaceBuilding(BuildingType.StonePit), () => PlaceBuilding(BuildingType.CropFarm),
                () => PlaceBuilding(BuildingType.CropField), () => PlaceBuilding(BuildingType.SpiritLodge),
                () => PlaceBuilding(BuildingType.Beacon));
        }

        /// <summary>
        /// At most one command acts per tick. If every command returns false, the tick does
        /// nothing.
        /// </summary>
        private static void RunCommands(params Func<bool>[] commands)
        {
            foreach (var command in commands)
                if (command())
                    return;
        }

        /// <summary>
        /// The head action is removed after it runs, so each queued placement is tried once,
        /// whether or not it still succeeds.
        /// </summary>
        private bool ApplyAction()
        {
            if (_actions.Count > 0)
            {
                _actions[0]();
                _actions.RemoveAt(0);
                return true;
            }

            return false;
        }

        /// <summary>
        /// A new stage is added only when every current target is met, and each branch returns
        /// after raising one stage. Stages therefore advance one at a time. For example, on the
        /// first tick all targets are zero and so already met, so the Stockpile target becomes 1.
        /// No further stage is added until a stockpile exists.
        /// </summary>
        private void AdjustBuildingsCounts()
        {
            foreach (var type in Enums.GetValues<BuildingType>())
            {
                _actualBuildingCounts[type] =
                    _buildingService.GetBuildingsOfType<IBuilding>().Count(b => b.Type == type);
                // Both dictionaries are filled in the same loop, so every key in the targets also
                // exists in the actual counts that BuildingCountsFulfilled reads.
                if (!_targetBuildingCounts.ContainsKey(type))
                    _targetBuildingCounts.Add(type, 0);
            }

            if (!BuildingCountsFulfilled())
                return;

            if (_targetBuildingCounts[BuildingType.Stockpile] == 0)
            {
                _targetBuildingCounts[BuildingType.Stockpile]++;
                return;
            }
            
            if (_targetBuildingCounts[BuildingType.LumberCamp] == 0)
            {
                _targetBuildingCounts[BuildingType.LumberCamp] += 4;
                return;
            }
            
            if (_targetBuildingCounts[BuildingType.Granary] == 0)
            {
                _targetBuildingCounts[BuildingType.Granary]++;
                return;
            }

            if (_targetBuildingCounts[BuildingType.HuntersHall] == 0)
            {
                _targetBuildingCounts[BuildingType.HuntersHall]++;
                return;
            }

            if (_targetBuildingCounts[BuildingType.Tent] == 0)
            {
                _targetBuildingCounts[BuildingType.Tent] += 2;
                return;
            }

            if (_targetBuildingCounts[BuildingType.LumberCamp] == 4)
            {
                _targetBuildingCounts[BuildingType.LumberCamp] += 2;
                return;
            }
            
            if (_targetBuildingCounts[BuildingType.StonePit] == 0)
            {
                _targetBuildingCounts[BuildingType.StonePit]++;
                return;
            }

            // The farm and six crop fields are targeted in the same stage.
            if (_targetBuildingCounts[BuildingType.CropFarm] == 0)
            {
                _targetBuildingCounts[BuildingType.CropFarm]++;
                _targetBuildingCounts[BuildingType.CropField] += 6;
                return;
            }
            
            if (_targetBuildingCounts[BuildingType.SpiritLodge] == 0)
            {
                _targetBuildingCounts[BuildingType.SpiritLodge]++;
                return;
            }
            
            if (_targetBuildingCounts[BuildingType.LumberCamp] == 8)
            {
                _buildingDistances[BuildingType.LumberCamp] = (5, 8);
                _targetBuildingCounts[BuildingType.LumberCamp] += 2;
                return;
            }

            // This is the last branch. Once the Beacon target is 1, calls that find all targets
            // met change nothing more.
            if (_targetBuildingCounts[BuildingType.Beacon] == 0)
            {
                _woodToKeep = 80;
                _targetBuildingCounts[BuildingType.Beacon]++;
            }
        }

        /// <summary>
        /// Returns false as soon as any type has fewer buildings than its target.
        /// </summary>
        private bool BuildingCountsFulfilled()
        {
            foreach (var (type, count) in _targetBuildingCounts)
                if (_actualBuildingCounts[type] < count)
                    return false;

            return true;
        }

        /// <summary>
        /// Returns true only on the tick it switches automation on, which uses up that tick. After
        /// that it always lets the next command run.
        /// </summary>
        private bool EnableNightHornAutomation()
        {
            if (_nightHornAutomationService.Enabled)
                return false;

            _nightHornAutomationService.Enabled = true;
            return true;
        }

        /// <summary>
        /// Returns false, so the next command can try, when the type cannot be placed, the center
        /// cannot pay the costs, the wood reserve would be broken, or the target is already
        /// reached. For example, a cost of 20 wood with _woodToKeep at 30 needs 50 wood in the
        /// center.
        /// </summary>
        private bool PlaceBuilding(BuildingType type)
        {
            var buildingToPlace = _buildingToPlaceService.FindByType(type);
        
            if (!buildingToPlace.CanBePlaced)
                return false;

            if (!_resourceAccountService.Center.CanRemove(buildingToPlace.Costs))
                return false;

            if (!_resourceAccountService.Center.Has(ResourceType.Wood, buildingToPlace.Costs.Amount(ResourceType.Wood) + _woodToKeep))
                return false;

            if (_actualBuildingCounts[type] >= _targetBuildingCounts[type])
                return false;
            
            // Placement mode for this type starts before any position is hovered, so that
            // CanBePlaced below is judged for this type.
            _placeBuildingService.Initiate(type);

            var theFireCenter = _theFireService.TheFire.Center;
            var (minDistance, maxDistance) = _buildingDistances[type];

            var iterationCounts = 0;
            Position position;

            // Together with WithinDistance(maxDistance), this keeps candidates at least
            // minDistance from the fire center.
            bool Predicate(Position p) => theFireCenter.DistanceTo(p) >= minDistance;
            
            while (true)
            {
                iterationCounts++;
                // The counter reaches 100 on the hundredth pass, before that pass samples
                // anything. The search therefore gives up after 99 random picks.
                if (iterationCounts == 100)
                    return false;

                position = theFireCenter.WithinDistance(maxDistance).Where(Predicate).TakeRandomOne();
                
                // For a CropFarm, every neighbouring position must also pass CanBePlaced;
                // otherwise another spot is drawn.
                if (type == BuildingType.CropFarm)
                {
                    var allPositionsAccessible = true;
                    foreach (var p in position.NeighbouringPositions)
                    {
                        _positionService.Hover(p);
                        if (!_placeBuildingService.CanBePlaced)
                        {
                            allPositionsAccessible = false;
                            break;
                        }
                    }

                    if (!allPositionsAccessible)
                        continue;
                }
                
                // The chosen position is hovered last, because the neighbour checks moved the
                // hover away from it.
                _positionService.Hover(position);
                if (_placeBuildingService.CanBePlaced)
                    break;
            }
            
            // The queued action hovers and checks again, because conditions may change before the
            // next tick. If the spot is no longer valid, the action does nothing and is still
            // dequeued.
            _actions.Add(() =>
            {
                _positionService.Hover(position);
                if (_placeBuildingService.CanBePlaced)
                    _placeBuildingService.Place();
            });
            return true;
        }

        /// <summary>
        /// The delay runs on MainThreadIgnoreTimeScale, so it lasts two real seconds whatever the
        /// game speed. Each triggered event then gets a random pick from its available options.
        /// </summary>
        public void Initialize()
        {
            _eventService.OnTriggeredAsObservable().Delay(TimeSpan.FromSeconds(2), Scheduler.MainThreadIgnoreTimeScale).Subscribe(evt => evt.ChooseOption(evt.EventDefinition.AvailableOptions.TakeRandomOne())).AddToScene();
        }
    }
}
