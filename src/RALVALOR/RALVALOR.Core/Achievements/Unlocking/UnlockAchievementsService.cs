/*
 * Sets up per-achievement unlock logic after the achievement repository loads and relays game
 * ticks to the services that poll. For each definition that exists and is not yet unlocked, it
 * briefly binds into the shared DI container the definition itself, an unlock action for its id
 * and, if stateful, a state getter. It then resolves the definition's service and unbinds
 * everything again. Reactive services subscribe at once; tickable services are kept and receive
 * Tick. Achievements already unlocked get no service at all.
 */
using System.Collections.Generic;
using UniRx;
using Zenject;
using RALVALOR.Core.Achievements.Unlocking.Definitions;
using RALVALOR.Core.Achievements.Unlocking.State;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;

namespace RALVALOR.Core.Achievements.Unlocking
{
    public class UnlockAchievementsService : IUnlockAchievementsService, RALVALOR.Core.Time.ITickable, IInitializable
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(UnlockAchievementsService));

        private readonly IAchievementService _achievementService;
        private readonly IAchievementRepository _achievementRepository;
        private readonly IUnlockAchievementsStateRepository _repository;
        private readonly IList<IAchievementDefinition> _definitions;
        private readonly DiContainer _container;
        /// <summary>
        /// Filled only by InitializeUnlocking, so Tick does nothing until the repository has
        /// loaded.
        /// </summary>
        private readonly IList<ITickableUnlockAchievementService> _tickables = new List<ITickableUnlockAchievementService>();

        [Inject]
        public UnlockAchievementsService(IAchievementService achievementService, IAchievementRepository achievementRepository,
            IUnlockAchievementsStateRepository repository, IList<IAchievementDefinition> definitions, DiContainer container)
        {
            _achievementService = achievementService;
            _achievementRepository = achievementRepository;
            _repository = repository;
            _definitions = definitions;
            _container = container;
        }
        
        public void Initialize()
        {
            _achievementRepository.OnLoadedAsObservable()
                .Subscribe(_ => InitializeUnlocking())
                .AddToScene();
        }

        /// <summary>
        /// Exists and IsUnlocked read AchievementService's table, so that service must already have
        /// handled the same load.
        /// </summary>
        private void InitializeUnlocking()
        {
            // Save template state
            if (_repository.FindOne().IsEmpty)
            {
                // Stored before any service is built, so state getters that call FindOne().Value
                // find a DTO rather than an empty result.
                _repository.Save(new UnlockAchievementsStateDto());
            }

            // Setup unlocking logic
            foreach (var definition in _definitions)
            {
                var id = definition.Id;

                if (!_achievementService.Exists(id))
                {
                    Logger.LogWarning($"Achievement {id} does not exist");
                    continue;
                }

                if (_achievementService.IsUnlocked(id))
                {
                    Logger.LogDebug($"Achievement {id} is already unlock");
                    continue;
                }

                Logger.LogDebug($"Setting up unlock logic for {id} achievement");
                // Bound under its concrete type so the service constructor can ask for, say,
                // StartingSixAchievementDefinition directly.
                _container.Bind(definition.GetType()).FromInstance(definition).AsSingle();
                
                // Stateful
                if (definition is IStatefulAchievementDefinition statefulDefinition)
                {
                    // The getter reads the repository each time it is called, so a service always
                    // sees the currently stored DTO, not a copy from setup time.
                    _container.Bind(statefulDefinition.StateType)
                        .FromInstance(statefulDefinition.GetStateFunc(() => _repository.FindOne().Value));
                }
                
                // Bind
                _container.Bind<UnlockAchievementAction>().FromInstance(new UnlockAchievementAction(() => _achievementService.Unlock(id)));
                // Each contract is bound for one service only and removed at the end of the
                // iteration. Without the unbinds, the next definition would add a second
                // UnlockAchievementAction binding. The captured id is declared inside the loop, so
                // each action unlocks its own achievement.
                _container.Bind(definition.ServiceType).AsSingle();
                var service = _container.Resolve(definition.ServiceType);
                
                // Initialize
                if (service is ITickableUnlockAchievementService tickable)
                {
                    // A service can implement both interfaces; it is then both ticked and
                    // initialized.
                    _tickables.Add(tickable);
                }
                if (service is IReactiveUnlockAchievementService reactive)
                {
                    reactive.Initialize();
                }
                
                // Unbind
                _container.Unbind(definition.GetType());
                // Unbinding happens after Resolve and Initialize, so the service already holds its
                // dependencies. It lives on through _tickables or its subscriptions.
                _container.Unbind<UnlockAchievementAction>();
                if (definition is IStatefulAchievementDefinition statefulDefinition2)
                {
                    _container.Unbind(statefulDefinition2.StateType);
                }
                _container.Unbind(definition.ServiceType);
            }
        }

        /// <summary>
        /// Forwards the tick to each collected service in the order they were set up.
        /// </summary>
        public void Tick(Tick tick)
        {
            foreach (var tickable in _tickables)
            {
                tickable.Tick(tick);
            }
        }
    }
}
