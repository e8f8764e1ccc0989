/*
 * Keeps running game statistics and their save form, and turns game status changes into a
 * game-over observable. In Initialize, GameStatsService subscribes to agent spawn, disappearance,
 * reappearance and insanity, to building upgrade changes, and to positive resource changes on the
 * center account, forwarding each to the current GameStats. Ticks are forwarded as well. Save
 * writes a DTO through the repository. Load replaces GameStats with one built from the stored DTO,
 * and because every subscription reads the property at call time, they feed whichever instance is
 * current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;
using UnityEngine.SceneManagement;
using NaughtyAttributes;
using Zenject;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.UniRx;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.BuildingUpgrades;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Game {

    [System.Serializable]
    public class GameStatsDto : Persistence.IDto {
        [SerializeField] private int agentsSurvived;
        [SerializeField] private int totalNumberOfAgents;
        [SerializeField] private int ticksSurvived;
        [SerializeField] private int numberOfBuildingUpgrades;
        [SerializeField] private List<Serialization.Types.ResourceTypeFloatTuple> resourcesProduced;

        /// <summary>
        /// Zero totals are dropped, so a map with one nonzero and one zero entry stores a single
        /// tuple.
        /// </summary>
        public GameStatsDto(int agentsSurvived, int totalNumberOfAgents, int ticksSurvived, int numberOfBuildingUpgrades, IDictionary<ResourceStorages.ResourceType, float> resourcesProduced) {
            this.agentsSurvived = agentsSurvived;
            this.totalNumberOfAgents = totalNumberOfAgents;
            this.ticksSurvived = ticksSurvived;
            this.numberOfBuildingUpgrades = numberOfBuildingUpgrades;
            this.resourcesProduced = resourcesProduced
                .Where(pair => pair.Value != 0)
                .Select(pair => new Serialization.Types.ResourceTypeFloatTuple(pair.Key, pair.Value))
                .ToList();
        }

        /// <summary>
        /// Needed by Unity serialisation; fields stay at their defaults until deserialised.
        /// </summary>
        public GameStatsDto() { }

        public int AgentsSurvived => agentsSurvived;
        public int TotalNumberOfAgents => totalNumberOfAgents;
        public int TicksSurvived => ticksSurvived;
        public int NumberOfBuildingUpgrades => numberOfBuildingUpgrades;
        public List<Serialization.Types.ResourceTypeFloatTuple> ResourcesProduced => resourcesProduced;

    }

    public class GameStatsRepository : Persistence.SingleRepository<GameStatsDto>, IGameStatsRepository {

        public override void Read(Persistence.GameData data) => Save(data.gameStats);

        /// <summary>
        /// Write takes the value of FindOne, so a stats record must have been saved into the
        /// repository first.
        /// </summary>
        public override void Write(Persistence.GameData data) => data.gameStats = FindOne().Value;
    }

    public class GameStatsService : IGameStatsService, IInitializable, IPersistenceService {

        private readonly IGameStatsRepository _repository;
        private readonly Agents.IAgentService _agentService;
        private readonly BuildingUpgrades.IBuildingUpgradeService _buildingUpgradeService;
        private readonly ResourceStorages.IResourceAccountService _resourceAccountService;

        /// <summary>
        /// Starts with fresh stats until Load replaces the instance.
        /// </summary>
        public GameStats GameStats { get; private set; } = new GameStats();

        [Inject]
        public GameStatsService(
            IGameStatsRepository repository,
            Agents.IAgentService agentService,
            BuildingUpgrades.IBuildingUpgradeService buildingUpgradeService,
            ResourceStorages.IResourceAccountService resourceAccountService
        ) {
            _repository = repository;
            _agentService = agentService;
            _buildingUpgradeService = buildingUpgradeService;
            _resourceAccountService = resourceAccountService;
        }

        public void Initialize() {
            _agentService
                .OnAgentSpawnedAsObservable()
                .Subscribe(_ => GameStats.AgentHasSpawned())
                .AddToScene();

            _agentService
                .OnAgentDisappearedAsObservable()
                .Subscribe(_ => GameStats.AgentHasDisappeared())
                .AddToScene();

            _agentService
                .OnAgentReappearedAsObservable()
                .Subscribe(_ => GameStats.AgentHasReappeared())
                .AddToScene();

            _agentService
                .OnAgentBecameInsaneAsObservable()
                .Subscribe(_ => GameStats.AgentHasBecomeInsane())
                .AddToScene();

            _buildingUpgradeService
                .OnUpgradeChangedAsObservable()
                .Subscribe(_ => GameStats.BuildingUpgradeWasUnlocked())
                .AddToScene();

            // Only positive changes on the center account count as production. Item1 is passed as
            // the resource type and Item2 as the amount.
            _resourceAccountService.Center
                .OnAmountChangedAsObservable()
                .Where(tuple => tuple.Item2 > 0)
                .Subscribe(tuple => GameStats.ResourcesWereProduced(tuple.Item1, tuple.Item2))
                .AddToScene();
        }

        public void Tick(Tick tick) => GameStats.Tick(tick);

        public void Save() => _repository.Save(GameStats.ToDto());

        public void Load() {
            var dto = _repository.FindOne().Value;
            GameStats = new GameStats(dto);
        }
    }

    public static class GameServiceExtensions {

        /// <summary>
        /// Emits on every status change to Over, carrying the service's SuccessStatus read at that
        /// moment rather than at subscription time.
        /// </summary>
        public static IObservable<SuccessStatus> OnGameOverAsObservable(this IGameService gameService) =>
            Observable
                .FromEvent<GameStatusChangedHandler, GameStatus>(
                    h => (GameStatus s) => h(s),
                    h => gameService.OnStatusChanged += h,
                    h => gameService.OnStatusChanged -= h)
                .Where(status => status == GameStatus.Over)
                .Select(_ => gameService.SuccessStatus);
    }
}
