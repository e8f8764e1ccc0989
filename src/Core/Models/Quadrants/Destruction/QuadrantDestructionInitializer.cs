/*
 * Reacts to quadrants being destroyed or abandoned. Initialize subscribes to the status stream of
 * every quadrant, passed through SmartObserveOnMainThread, and sends Destroyed and Abandoned
 * transitions to separate handlers. A destroyed quadrant loses all its buildings and has every
 * tile position hidden again. An abandoned quadrant has its resource account emptied, and those
 * resources travel with its eligible agents to the center in an outpost caravan.
 */
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Quadrants.Destruction
{
    public class QuadrantDestructionInitializer : IInitializable
    {
        private readonly ITileExplorationService _tileExplorationService;
        private readonly IMapShapeService _mapShapeService;
        private readonly IQuadrantService _quadrantService;
        private readonly ICaravanService _caravanService;
        private readonly IAgentService _agentService;
        private readonly IResourceAccountService _resourceAccountService;
        private readonly IBuildingService _buildingService;

        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(QuadrantDestructionInitializer));

        [Inject]
        public QuadrantDestructionInitializer(
            ITileExplorationService tileExplorationService,
            IMapShapeService mapShapeService,
            IQuadrantService quadrantService,
            ICaravanService caravanService,
            IAgentService agentService,
            IResourceAccountService resourceAccountService,
            IBuildingService buildingService
            )
        {
            _tileExplorationService = tileExplorationService;
            _mapShapeService = mapShapeService;
            _quadrantService = quadrantService;
            _caravanService = caravanService;
            _agentService = agentService;
            _resourceAccountService = resourceAccountService;
            _buildingService = buildingService;
        }

        public void Initialize()
        {
            var compositeDisposable = new CompositeDisposable();

            // Subscribes once for each quadrant the service holds when Initialize runs. Any status
            // other than Destroyed or Abandoned falls through the switch and does nothing.
            _quadrantService.Quadrants.ForEach(quadrant =>
            {
                var disposable = quadrant.OnStatusChangedAsObservable().SmartObserveOnMainThread().Subscribe(q =>
                {
                    switch (q.Status)
                    {
                        case QuadrantStatus.Destroyed:
                            OnQuadrantDestroyed(q);
                            break;
                        case QuadrantStatus.Abandoned:
                            OnQuadrantAbandoned(q);
                            break;
                    }
                });
                disposable.AddTo(compositeDisposable);
            });

            // Collecting every subscription in one CompositeDisposable lets a single AddToScene
            // call tie all of them to the same lifetime.
            compositeDisposable.AddToScene();
        }

        /// <summary>
        /// Trade passengers and agents currently running the TradePost behaviour are filtered out,
        /// so they stay behind and are not put into the caravan.
        /// </summary>
        private void OnQuadrantAbandoned(IQuadrant quadrant)
        {
            // Return all alive (non trade passenger) agents from this quadrant to the center
            var agents = _agentService.AliveAgents
                .Where(agent => agent.QuadrantId == quadrant.Id)
                .Where(agent => !agent.IsTradePassenger)
                .Where(agent => agent.CurrentBehaviour != BehaviourType.TradePost)
                .ToList();

            // The full balance is read and then removed before the caravan is created, so the
            // caravan carries exactly what the account held and the resources do not also remain
            // in the quadrant's account.
            var resourceStorage = _resourceAccountService.GetAccount(quadrant.Id);
            var remainingResources = resourceStorage.ToResources();
            resourceStorage.Remove(remainingResources);

            Logger.LogDebug($"Removing {remainingResources} from abandoned quadrant {quadrant.Id}");

            _caravanService
                .CreateOutpostCaravan(quadrant.Id, QuadrantId.Center, agents, remainingResources);
            
            Logger.LogDebug($"Creating outpost caravan in quadrant {quadrant.Id} with {agents.Count} agents");
        }

        private void OnQuadrantDestroyed(IQuadrant quadrant)
        {
            // Destroy all buildings in this quadrant
            var buildings = _buildingService.GetBuildingsInQuadrant(quadrant.Id).ToList();
            
            Logger.LogDebug($"Destroying {buildings.Count} buildings in quadrant {quadrant.Id}");
            // The buildings were copied into a list first, so the destroy loop works on a fixed
            // snapshot rather than a lazy query over the building service.
            buildings.ForEach(building => building.Destroy());

            // Hide all tiles in this quadrant
            var quadrantPositions =  _mapShapeService.Shape.GetQuadrant(quadrant.Id).Positions;
            
            Logger.LogDebug($"Hiding {quadrantPositions.Count} tiles in quadrant {quadrant.Id}");
            // Every position of the quadrant's shape is hidden, whether or not it was explored.
            foreach (var position in quadrantPositions)
            {
                _tileExplorationService.Hide(position);
            }
        }
    }
}
