/*
 * Models a building that sends its registered worker agents on a timed trip and then blocks reuse
 * for a cooldown period. A trip starts only through StartGoingToTheShepherd, which moves Status
 * from Ready to InProgress and hides the workers. Each Tick then increments Progress until the
 * balancing's GoingToShepherdTimeInTicks is reached. At that point the workers disappear,
 * OnFinished fires, and Cooldown counts down each tick until Status returns to Ready.
 * StopGoingToTheShepherd aborts a running trip back to Ready. Every status change raises
 * OnStatusChanged, which also decides whether the worker registration accepts agents and whether
 * the building reports itself as actually active.
 */
using System;
using System.Linq;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Balancings.Buildings.ShepherdsGateway;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.Visibility;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using UniRx;

namespace RALVALOR.Core.Models.Buildings.Types
{
    public class ShepherdsGateway : Building, IWorkersBuilding, IShepherdsGateway
    {
        /// <summary>
        /// Assigned only in Initialize, and read on every InProgress tick and when a cooldown
        /// starts, so Initialize must run before the first trip.
        /// </summary>
        private ShepherdsGatewayBalancing _balancing;

        private ShepherdsGatewayStatus _status;

        public event ShepherdsGatewayStatusChangedHandler OnStatusChanged;

        public event ShepherdsGatewayFinishedHandler OnFinished;

        public event ShepherdsGatewayCooldownChangedHandler OnCooldownChanged;

        public override BuildingType Type => BuildingType.ShepherdsGateway;

        public BehaviourType Behaviour => BehaviourType.ShepherdsGateway;

        public IRegistration<Agent> Workers { get; }

        public int Progress { get; private set; }

        public int Cooldown { get; private set; }

        /// <summary>
        /// Only the first registered worker is checked, so an empty registration, a Cooldown or
        /// InProgress status, or a worker at any other behaviour step all make this false.
        /// </summary>
        public bool CanStart => (Status == ShepherdsGatewayStatus.Ready) && AgentIsReady();

        public ShepherdsGatewayStatus Status
        {
            get => _status;
            // Handlers fire only on a real change, so assigning the current status again raises
            // nothing.
            private set
            {
                if (_status == value)
                {
                    return;
                }

                _status = value;
                OnStatusChanged?.Invoke(_status);
            }
        }

        public ShepherdsGateway()
        {
            // The registration is open in every status except InProgress. StartWith seeds the gate
            // with the status held at construction, so it has a value before any change is
            // reported.
            Workers = new Registration<Agent>(
                RegistrationType.ShepherdGatewaySacrifice,
                ShepherdsGatewayExtensions
                    .OnStatusChangedAsObservable(this)
                    .StartWith(Status)
                    .Select(status => status != ShepherdsGatewayStatus.InProgress)
            );
        }

        /// <summary>
        /// Emits true while a trip runs and false otherwise, and drops repeated values. Unlike the
        /// Workers gate, it has no StartWith seed.
        /// </summary>
        public override IObservable<bool> IsActuallyActive => ShepherdsGatewayExtensions
                                                              .OnStatusChangedAsObservable(this)
                                                              .Select(status => status == ShepherdsGatewayStatus.InProgress)
                                                              .DistinctUntilChanged();

        public override void Initialize(
            IBuildingBalancing balancing,
            BuildingModifiers modifiers,
            AllBuildingsModifiers allBuildingsModifiers,
            ModificationsContext modificationsContext
        )
        {
            base.Initialize(balancing, modifiers, allBuildingsModifiers, modificationsContext);

            _balancing = (ShepherdsGatewayBalancing) balancing;
        }

        /// <summary>
        /// Throws instead of starting when CanStart is false. Progress restarts at 0, and only
        /// workers that are currently Visible get hidden.
        /// </summary>
        public void StartGoingToTheShepherd()
        {
            if (!CanStart)
            {
                throw new InvalidOperationException("Cannot start going to the shepherd");
            }

            Status = ShepherdsGatewayStatus.InProgress;
            Progress = 0;
            SetAgentVisibility(false);
        }

        /// <summary>
        /// Abort path: valid only during a trip. It returns straight to Ready without a cooldown
        /// and shows any hidden workers again.
        /// </summary>
        public void StopGoingToTheShepherd()
        {
            if (Status != ShepherdsGatewayStatus.InProgress)
            {
                throw new InvalidOperationException("ShepherdsGateway is not in progress");
            }

            Status = ShepherdsGatewayStatus.Ready;
            Progress = 0;
            SetAgentVisibility(true);
        }

        /// <summary>
        /// Restores saved values without validation. Status is assigned last, so status-change
        /// handlers already see the loaded Progress and Cooldown.
        /// </summary>
        public void Load(ShepherdsGatewayStatus status, int progress, int cooldown)
        {
            Progress = progress;
            Cooldown = cooldown;
            Status = status;
        }

        public ShepherdsGatewayDto ToDto() =>
            new ShepherdsGatewayDto(
                Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Workers.Ids,
                Status,
                Progress,
                Cooldown
            );

        /// <summary>
        /// Ready needs no per-tick work. An enum value outside the three handled cases throws.
        /// </summary>
        public override void Tick(Tick tick)
        {
            base.Tick(tick);

            switch (Status)
            {
                case ShepherdsGatewayStatus.InProgress:
                    UpdateInProgress();
                    break;
                case ShepherdsGatewayStatus.Cooldown:
                    UpdateOnCooldown();
                    break;
                case ShepherdsGatewayStatus.Ready: break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The counter is incremented before the comparison. With a trip time of 3, the ticks after
        /// starting give Progress 1, 2, 3, and the third tick completes the trip.
        /// </summary>
        private void UpdateInProgress()
        {
            Progress++;

            if (Progress >= _balancing.GoingToShepherdTimeInTicks)
            {
                OnProgressComplete();
            }
        }

        /// <summary>
        /// OnCooldownChanged fires on every cooldown tick, including the last one. With a duration
        /// of 2, Cooldown goes 2→1→0 and Status becomes Ready on the second tick. A loaded Cooldown
        /// of 0 drops to -1 and still becomes Ready on the first tick.
        /// </summary>
        private void UpdateOnCooldown()
        {
            Cooldown--;
            OnCooldownChanged?.Invoke();

            if (Cooldown <= 0)
            {
                Status = ShepherdsGatewayStatus.Ready;
            }
        }

        private bool AgentIsReady()
        {
            Agent agent = Workers.Registrants.FirstOrDefault();
            if (agent == null)
            {
                return false;
            }

            return agent.CurrentBehaviourStep == BehaviourStep.ShepherdsGateway_WaitingToGoToTheShepherd;
        }

        /// <summary>
        /// Workers are removed first, then the cooldown starts, and OnFinished is raised last, when
        /// Status already reads Cooldown.
        /// </summary>
        private void OnProgressComplete()
        {
            DisappearAgents();
            StartCooldown();

            OnFinished?.Invoke();
        }

        /// <summary>
        /// Affects every registrant, not only the first one that AgentIsReady checks.
        /// </summary>
        private void DisappearAgents() => Workers.Registrants.ForEach(agent => agent.Disappear(DisappearingReason.ShepherdsGateway));

        /// <summary>
        /// Each agent is toggled only when it is in the opposite visibility state. Agents in any
        /// other VisibilityStatus are left untouched.
        /// </summary>
        private void SetAgentVisibility(bool visible)
        {
            Workers.Registrants.ForEach(agent =>
                {
                    if (visible && agent.Visibility.Status == VisibilityStatus.Hidden)
                    {
                        agent.Visibility.Show();
                    }

                    if (!visible && agent.Visibility.Status == VisibilityStatus.Visible)
                    {
                        agent.Visibility.Hide();
                    }
                }
            );
        }

        /// <summary>
        /// Status is set before Cooldown is assigned, so OnStatusChanged handlers run while
        /// Cooldown still holds its previous value.
        /// </summary>
        private void StartCooldown()
        {
            if (Status == ShepherdsGatewayStatus.Cooldown)
            {
                throw new InvalidOperationException("ShepherdsGateway is already on cooldown");
            }

            Status = ShepherdsGatewayStatus.Cooldown;
            Cooldown = _balancing.CooldownDurationInTicks;
        }
    }
}
