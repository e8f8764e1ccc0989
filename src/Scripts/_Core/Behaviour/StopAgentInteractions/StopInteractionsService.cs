/*
 * Runs a timed ability that stops agent interactions: it goes from Ready to Active, then Cooldown,
 * then back to Ready as ticks arrive. The service builds the state from the balancing in
 * Initialize, rebuilds it from the saved snapshot in Load, and in both cases feeds it the
 * influence balance so CanBeActivated can compare it with the cost. Activation adds the
 * StopInteractions perk, and the influence-charging path pays the cost first.
 */
using System;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.AgentBehaviour.StopAgentInteractions
{
    public class StopInteractions : IStopInteractions
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(StopInteractions));

        private readonly int _cooldownDuration;
        /// <summary>
        /// -1 means the active period has not started counting yet.
        /// </summary>
        private int _lastActiveAtTick;
        /// <summary>
        /// Cached influence balance, updated by the subscription from InitializeDependencies.
        /// </summary>
        private float _influenceInAccount;

        public StopInteractions(
            int influenceCosts,
            int activeDuration,
            int cooldownDuration,
            int lastActiveAtTick = -1,
            int cooldownLeftInTicks = 0,
            StopInteractionsStatus status = StopInteractionsStatus.Ready)
        {
            TotalActiveDuration = activeDuration;
            _cooldownDuration = cooldownDuration;
            _lastActiveAtTick = lastActiveAtTick;
            InfluenceCosts = influenceCosts;
            CooldownLeftInTicks = cooldownLeftInTicks;
            Status = status;
        }

        public int InfluenceCosts { get; }

        public StopInteractionsStatus Status { get; private set; }

        public void Tick(Tick tick)
        {
            switch (Status)
            {
                case StopInteractionsStatus.Ready:
                    return;
                case StopInteractionsStatus.Active:
                    // The first Active tick records the start round, so the duration counts from
                    // that tick rather than from the Activate call. For example, a start at round
                    // 100 with a duration of 20 ends on the tick at round 120 or later.
                    if (_lastActiveAtTick == -1)
                    {
                        _lastActiveAtTick = tick.Round;
                    }
                    else if (_lastActiveAtTick + TotalActiveDuration <= tick.Round)
                    {
                        // Resetting to -1 lets the next activation record a fresh start round.
                        _lastActiveAtTick = -1;
                        // A cooldown of zero skips the Cooldown state and returns straight to
                        // Ready.
                        if (_cooldownDuration == 0)
                        {
                            Status = StopInteractionsStatus.Ready;
                        }
                        else
                        {
                            Status = StopInteractionsStatus.Cooldown;
                            CooldownLeftInTicks = _cooldownDuration;
                        }
                    }

                    break;
                case StopInteractionsStatus.Cooldown:
                    // Counts down one per tick and becomes Ready on the tick that reaches zero.
                    CooldownLeftInTicks--;
                    if (CooldownLeftInTicks == 0)
                    {
                        Status = StopInteractionsStatus.Ready;
                    }

                    break;
            }

            // Fires on every tick outside Ready, even when nothing changed, so listeners also see
            // the cooldown count update.
            OnChanged?.Invoke();
        }

        public void Activate(bool skipCanBeActivatedCheck = false)
        {
            // This only switches state; influence is charged in
            // StopInteractionsService.RemoveInfluenceAndActivate.
            if (skipCanBeActivatedCheck || CanBeActivated)
            {
                Logger.LogInfo("Stopping all interactions");

                Status = StopInteractionsStatus.Active;
                OnChanged?.Invoke();
            }
        }

        /// <summary>
        /// Each emitted balance is cached and announced. The returned subscription belongs to the
        /// caller to dispose.
        /// </summary>
        public IDisposable InitializeDependencies(IObservable<float> influenceInAccount) =>
            influenceInAccount.Subscribe(value =>
            {
                _influenceInAccount = value;
                OnChanged?.Invoke();
            });

        /// <summary>
        /// Both enough cached influence and the Ready state are needed, so Active or Cooldown
        /// blocks a new activation.
        /// </summary>
        public bool CanBeActivated => _influenceInAccount >= InfluenceCosts && Status == StopInteractionsStatus.Ready;

        public int CooldownLeftInTicks { get; private set; }

        public int TotalActiveDuration { get; }

        public event StopInteractionsChangedHandler OnChanged;

        /// <summary>
        /// Only the runtime state is stored; costs and durations come from the balancing again on
        /// load.
        /// </summary>
        public StopInteractionsDto ToDto() => new(_lastActiveAtTick, CooldownLeftInTicks, Status);
    }

    public class StopInteractionsService : IStopInteractionsService, IInitializable, IPersistenceService
    {
        private readonly IStopInteractionsRepository _repository;
        private readonly IPerkService _perkService;
        private readonly IResourceAccountService _resourceAccountService;
        private readonly Balancing _balancing;
        private StopInteractions _stopInteractions;

        [Inject]
        public StopInteractionsService(
            IStopInteractionsRepository repository,
            IPerkService perkService,
            IResourceAccountService resourceAccountService,
            Balancing balancing)
        {
            _repository = repository;
            _perkService = perkService;
            _resourceAccountService = resourceAccountService;
            _balancing = balancing;
        }

        public void Initialize()
        {
            // Starts in Ready with no start round and no cooldown left.
            _stopInteractions = new StopInteractions(
                influenceCosts: _balancing.StopInteractions.InfluenceCosts,
                activeDuration: _balancing.StopInteractions.ActiveDuration,
                cooldownDuration: _balancing.StopInteractions.CooldownDuration
            );

            InitializeDependencies();
        }

        public void Activate(bool skipCanBeActivatedCheck = false)
        {
            // With skipCanBeActivatedCheck set, the perk is added and the state activated without
            // any check.
            if (!skipCanBeActivatedCheck && !_stopInteractions.CanBeActivated) return;
            _perkService.Add(PerkType.StopInteractions);
            _stopInteractions.Activate(skipCanBeActivatedCheck);
        }

        public void RemoveInfluenceAndActivate()
        {
            if (!_stopInteractions.CanBeActivated) return;
            // Influence is taken before activating, and Activate(true) keeps the check from
            // running again after the balance has dropped.
            _resourceAccountService.Center.Remove(ResourceType.Influence, _stopInteractions.InfluenceCosts);
            Activate(true);
        }

        public void Tick(Tick tick) => _stopInteractions.Tick(tick);

        public IStopInteractions StopInteractions => _stopInteractions;

        public void Save() => _repository.Save(_stopInteractions.ToDto());

        public void Load()
        {
            // Without a saved snapshot, the instance created in Initialize stays in use.
            var dtoOptional = _repository.FindOne();

            if (dtoOptional.IsEmpty)
            {
                return;
            }

            var dto = dtoOptional.Value;
            // A new instance replaces the old one, so it must get its own influence subscription
            // below.
            _stopInteractions = new StopInteractions(
                influenceCosts: _balancing.StopInteractions.InfluenceCosts,
                activeDuration: _balancing.StopInteractions.ActiveDuration,
                cooldownDuration: _balancing.StopInteractions.CooldownDuration,
                lastActiveAtTick: dto.LastActiveAtTick,
                cooldownLeftInTicks: dto.CooldownLeftInTicks,
                status: dto.Status
            );

            InitializeDependencies();
        }

        private void InitializeDependencies()
        {
            // Subscribes to changes of the Center account's influence, and the subscription is
            // handed to AddToScene.
            _stopInteractions.InitializeDependencies(_resourceAccountService.Center
                .OnChangedAsObservable(ResourceType.Influence)
            ).AddToScene();
        }
    }
}
