/*
 * Runs a repeating ritual as a tick-driven state machine: Start moves it from Preparing to
 * CallingTheTribe, then every Tick raises a cycle counter that switches status at fixed offsets
 * through Ongoing, Ending and Cooldown back to Preparing. Initialize must supply the balancing
 * before costs, HasEnoughInfluence or a Tick outside Preparing are read. The influence balance
 * arrives through the observable given to InitializeDependencies. OnChanged reports any change,
 * OnRitualStatusChanged each real status switch and OnRitualConcluded the end of the ongoing
 * phase.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Buildings.TheFire;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.Logging;
using UniRx;

namespace RALVALOR.Core.Models.EclipseRituals
{
    public class EclipseRitual : IEclipseRitual, ITickable
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(EclipseRitual));
        private readonly ISet<Agent> _attendees = new HashSet<Agent>();

        /// <summary>
        /// Round of the last conclusion; -1 until one happens.
        /// </summary>
        private int _lastTickPerformed;
        /// <summary>
        /// Ticks since Start; every phase boundary is measured from this one counter.
        /// </summary>
        private int _cycleInTicks;
        private EclipseRitualStatus _status;

        private IEclipseRitualBalancing _balancing;

        private float _influenceInAccount;

        public EclipseRitual()
        {
            _lastTickPerformed = -1;
        }

        public EclipseRitual(
            int cycleInTicks,
            EclipseRitualStatus status,
            int lastTickPerformed
        ) : this()
        {
            _cycleInTicks = cycleInTicks;
            _status = status;
            _lastTickPerformed = lastTickPerformed;
        }


        public IDisposable InitializeDependencies(IObservable<float> influenceInAccount)
        {
            // The caller owns the returned subscription; each new balance is stored and OnChanged
            // raised so listeners can re-check HasEnoughInfluence.
            return influenceInAccount
                .Subscribe(value =>
                    {
                        _influenceInAccount = value;
                        OnChanged?.Invoke();
                    }
                );
        }

        public event EclipseRitualStatusChangedHandler OnRitualStatusChanged;

        public void Initialize(IEclipseRitualBalancing balancing)
        {
            _balancing = balancing;
        }

        public EclipseRitualStatus Status
        {
            get => _status;
            private set
            {
                // Events fire only when the value actually differs, and after the field is stored,
                // so handlers reading Status see the new value.
                var isNew = _status != value;
                _status = value;
                if (isNew)
                {
                    OnChanged?.Invoke();
                    OnRitualStatusChanged?.Invoke(value);
                }
            }
        }

        public event EclipseRitualChangedHandler OnChanged;

        public event EclipseRitualConcludedHandler OnRitualConcluded;

        public void Start()
        {
            if (CanStartRitual)
            {
                Logger.LogInfo("Started eclipse ritual");

                Status = EclipseRitualStatus.CallingTheTribe;
                // Restarting the counter at 0 makes every phase offset in Tick count from this
                // start.
                _cycleInTicks = 0;

                _attendees.Clear();

                OnChanged?.Invoke();
            }
        }

        public int CostsInInfluence => _balancing.CostsInInfluence;

        public bool CanStartRitual => Status == EclipseRitualStatus.Preparing && HasEnoughInfluence;

        public bool HasEnoughInfluence => _influenceInAccount >= _balancing.CostsInInfluence;

        public int CooldownLeftInTicks { get; private set; }

        public int EndingStepDurationInTicks => _balancing.EndingTicks;

        public void Tick(Tick tick)
        {
            if (Status == EclipseRitualStatus.Preparing)
            {
                return;
            }

            // Boundaries are cumulative sums matched by equality, so each fires on one tick: with
            // calling 3, ongoing 5, ending 2 and cooldown 4, status becomes Ongoing at 3, Ending
            // at 8, Cooldown at 10 and Preparing at 14.
            _cycleInTicks++;

            if (Status == EclipseRitualStatus.Cooldown)
            {
                // The decrement runs before the phase checks, so it starts the tick after Cooldown
                // is entered and reaches 0 on the tick status returns to Preparing.
                CooldownLeftInTicks--;
            }

            // check if calling the tribe complete
            if (_cycleInTicks == _balancing.CallingTheTribeTicks)
            {
                Status = EclipseRitualStatus.Ongoing;
            }
            // check if ritual ongoing complete
            else if (_cycleInTicks == _balancing.CallingTheTribeTicks + _balancing.RitualOngoingTicks)
            {
                ConcludeRitual();
                // Stores the round, not the cycle counter; conclusion handlers run before this
                // update and before status becomes Ending.
                _lastTickPerformed = tick.Round;

                Status = EclipseRitualStatus.Ending;
            }
            // check if ending complete
            else if (_cycleInTicks ==
                     _balancing.CallingTheTribeTicks + _balancing.RitualOngoingTicks + _balancing.EndingTicks)
            {
                Status = EclipseRitualStatus.Cooldown;
                CooldownLeftInTicks = _balancing.CooldownTicks;
            }
            // check if cooldown complete
            else if (_cycleInTicks == _balancing.CallingTheTribeTicks + _balancing.RitualOngoingTicks +
                     _balancing.EndingTicks + _balancing.CooldownTicks)
            {
                Status = EclipseRitualStatus.Preparing;
            }

            OnChanged?.Invoke();
        }

        public bool HasJoined(Agent agent)
        {
            return _attendees.Contains(agent);
        }

        public void Join(Agent agent)
        {
            if (_attendees.Contains(agent))
            {
                // Joining twice is an error rather than a no-op.
                throw new ArgumentException($"Agent {agent} already attends this eclipse ritual", nameof(agent));
            }

            Logger.LogInfo($"{agent} joined");

            _attendees.Add(agent);
        }

        public void Leave(Agent agent)
        {
            if (!_attendees.Contains(agent))
            {
                throw new ArgumentException($"Agent {agent} does not attend this eclipse ritual", nameof(agent));
            }

            Logger.LogInfo($"{agent} left");

            _attendees.Remove(agent);
        }

        private void ConcludeRitual()
        {
            OnRitualConcluded?.Invoke();
        }

        public EclipseRitualDto ToDto()
        {
            // Hands over the live attendee set; the DTO turns it into agent ids.
            return new EclipseRitualDto(
                _cycleInTicks,
                _status,
                _attendees,
                _lastTickPerformed
            );
        }
    }
}
