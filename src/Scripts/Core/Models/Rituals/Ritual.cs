/*
 * Runs one quadrant's ritual as a tick-driven state machine. Start moves it from Preparing to
 * CallingTheTribe, and each later Tick advances a cycle counter that switches the status to
 * Ongoing, Ending, Cooldown and back to Preparing at thresholds taken from the balancing. On the
 * cycle where the ongoing phase ends, the ritual concludes: it shares medicine among the agents
 * who joined, satisfies their spiritual need and reports spiritual progress through events.
 * Whether it can start depends on the first worker registered at the ritual building and on that
 * building's water level. Initialize must supply balancing and modifiers before any ticking or
 * concluding, because both are dereferenced without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Buildings.SpiritLodge;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.Medicine.Distribution;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using UnityEngine;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.Rituals
{
    public class Ritual : IRitual, ITickable
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(Ritual));

        private readonly QuadrantId _quadrantId;
        private readonly IMedicineDistributions _medicineDistributions;

        /// <summary>
        /// Agents who joined since the last Start. Start clears the set, and Join and Leave throw
        /// on a duplicate or an absent agent.
        /// </summary>
        private readonly ISet<Agent> _attendees = new HashSet<Agent>();

        /// <summary>
        /// Round at which the last ritual concluded, or -1 if none has concluded yet.
        /// </summary>
        private int _lastTickPerformed;
        /// <summary>
        /// Round of the most recent Tick in any status; WasPerformedWithinLast uses it as the
        /// current time.
        /// </summary>
        private int _lastTick;

        /// <summary>
        /// Ticks elapsed since Start. The counter does not advance while the ritual is Preparing.
        /// </summary>
        private int _cycleInTicks;
        private RitualStatus _status;

        private readonly Func<IEnumerable<SpiritualUpgradeTreeType>> _enabledTreeTypesFunc;
        private readonly Func<IRitualBuilding?> _ritualBuildingFunc;

        private IRitualBalancing? _balancing;
        private RitualModifiers? _modifiers;
        private MedicineType _medicineType;

        public event RitualStatusChangedHandler? OnRitualStatusChanged;

        /// <summary>
        /// Sets Yellow as the medicine type and -1 as the marker for a ritual that has never been
        /// performed.
        /// </summary>
        public Ritual(
            QuadrantId quadrantId,
            IMedicineDistributions medicineDistributions,
            Func<IEnumerable<SpiritualUpgradeTreeType>> enabledTreeTypesFunc,
            Func<IRitualBuilding?> ritualBuildingFunc
        )
        {
            _quadrantId = quadrantId;
            _medicineDistributions = medicineDistributions;
            _enabledTreeTypesFunc = enabledTreeTypesFunc;
            _ritualBuildingFunc = ritualBuildingFunc;

            MedicineType = MedicineType.Yellow;

            _lastTickPerformed = -1;
        }

        /// <summary>
        /// Restores a saved ritual. The base constructor runs first, then the saved cycle, status,
        /// medicine type and last-performed round overwrite its defaults. Writing _status directly
        /// means no status events fire during restore.
        /// </summary>
        public Ritual(
            QuadrantId quadrantId,
            IMedicineDistributions medicineDistributions,
            int cycleInTicks,
            RitualStatus status,
            MedicineType medicineType,
            Func<IEnumerable<SpiritualUpgradeTreeType>> enabledTreeTypesFunc,
            Func<IRitualBuilding?> ritualBuildingFunc,
            int lastTickPerformed
        ) : this(quadrantId, medicineDistributions, enabledTreeTypesFunc, ritualBuildingFunc)
        {
            _cycleInTicks = cycleInTicks;
            _status = status;
            MedicineType = medicineType;
            _lastTickPerformed = lastTickPerformed;
        }

        public void Initialize(IRitualBalancing balancing, RitualModifiers modifiers)
        {
            _modifiers = modifiers;
            _balancing = balancing;
        }

        /// <summary>
        /// Both events fire only when the status actually changes; assigning the current status
        /// again is silent.
        /// </summary>
        public RitualStatus Status
        {
            get => _status;
            private set
            {
                var changed = _status != value;
                _status = value;
                if (changed)
                {
                    OnChanged?.Invoke();
                    OnRitualStatusChanged?.Invoke(value);
                }
            }
        }

        public event RitualChangedHandler? OnChanged;
        public event RitualConcludedHandler? OnRitualConcluded;
        public event SpiritualProgressGainedHandler? OnSpiritualProgressGained;

        public MedicineType MedicineType
        {
            get => _medicineType;
            set
            {
                var changed = _medicineType != value;
                _medicineType = value;
                if (changed)
                {
                    OnChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Does nothing unless the ritual is Preparing and has no unavailability reasons. It resets
        /// the cycle counter and clears the attendees so that a new round of joining begins.
        /// </summary>
        public void Start()
        {
            if (CanStartRitual)
            {
                LogForRitual("Started ritual");
                Status = RitualStatus.CallingTheTribe;
                _cycleInTicks = 0;
                _attendees.Clear();
                OnChanged?.Invoke();
            }
        }

        public bool UsesAllMedicineTypes => _modifiers!.UseAllMedicines;
        public bool CanStartRitual => Status == RitualStatus.Preparing && !GetUnavailabilityReasons().Any();

        public bool CanChangeMedicineType =>
            Status == RitualStatus.Preparing || Status == RitualStatus.Cooldown;

        public int CooldownLeftInTicks { get; private set; }
        public int EndingStepDurationInTicks => _balancing!.EndingTicks;

        /// <summary>
        /// Transitions are tested by exact equality, in this else-if order, so each one fires on a
        /// single cycle only. For example, with 10 calling, 20 ongoing, 5 ending and 30 cooldown
        /// ticks, the ritual turns Ongoing at cycle 10, concludes and turns Ending at 30, enters
        /// Cooldown at 35 and returns to Preparing at 60. While Preparing, only the last-tick round
        /// is updated and no change event is raised.
        /// </summary>
        public void Tick(Tick tick)
        {
            if (Status == RitualStatus.Preparing)
            {
                _lastTick = tick.Round;
                return;
            }

            _cycleInTicks++;

            if (Status == RitualStatus.Cooldown)
            {
                CooldownLeftInTicks--;
            }

            if (_cycleInTicks == _balancing!.CallingTheTribeTicks)
            {
                Status = RitualStatus.Ongoing;
            }
            else if (_cycleInTicks == _balancing.CallingTheTribeTicks + _balancing.RitualOngoingTicks)
            {
                // Medicine distribution and need satisfaction happen once, on the cycle the
                // ongoing phase ends, and this round is stored as the time of the performance.
                ConcludeRitual();
                _lastTickPerformed = tick.Round;
                Status = RitualStatus.Ending;
            }
            else if (_cycleInTicks == _balancing.CallingTheTribeTicks + _balancing.RitualOngoingTicks
                + _balancing.EndingTicks)
            {
                Status = RitualStatus.Cooldown;
                CooldownLeftInTicks = _balancing.CooldownTicks;
            }
            else if (_cycleInTicks == _balancing.CallingTheTribeTicks + _balancing.RitualOngoingTicks
                + _balancing.CooldownTicks)
            {
                Status = RitualStatus.Preparing;
            }

            _lastTick = tick.Round;

            OnChanged?.Invoke();
        }

        /// <summary>
        /// The shaman is the first registrant among the ritual building's workers. With no
        /// building, or no registrant, the shaman counts as absent.
        /// </summary>
        private bool IsShamanPresent()
        {
            var ritualBuilding = _ritualBuildingFunc();
            if (ritualBuilding == null)
            {
                return false;
            }

            if (ritualBuilding.Workers.Registrants.FirstOrDefault() == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A shaman who is present is still unavailable while running a behaviour that cannot be
        /// interrupted, or while in shock, running away, rioting or panicking.
        /// </summary>
        private bool IsShamanAvailable()
        {
            if (!IsShamanPresent())
            {
                return false;
            }

            var shaman = _ritualBuildingFunc()!.Workers.Registrants.FirstOrDefault()!;
            if (shaman.CurrentBehaviourCannotBeInterrupted)
            {
                return false;
            }

            if (shaman.CurrentBehaviourStep == BehaviourStep.InShock_BeingInShock
                || shaman.CurrentBehaviourStep == BehaviourStep.RunningAway_RunningAway
                || shaman.CurrentBehaviourStep == BehaviourStep.Rioting_Rioting
                || shaman.CurrentBehaviourStep == BehaviourStep.Panicking_BeingScared)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// NoShamanAssigned and ShamanUnavailable never appear together. InDeepWater is checked on
        /// its own and is skipped when there is no building.
        /// </summary>
        public IEnumerable<RitualUnavailabilityReason> GetUnavailabilityReasons()
        {
            var reasons = new List<RitualUnavailabilityReason>();

            if (!IsShamanPresent())
            {
                reasons.Add(RitualUnavailabilityReason.NoShamanAssigned);
            }

            if (IsShamanPresent() && !IsShamanAvailable())
            {
                reasons.Add(RitualUnavailabilityReason.ShamanUnavailable);
            }

            if (_ritualBuildingFunc()?.Water.WaterLevel == Water.WaterLevel.High)
            {
                reasons.Add(RitualUnavailabilityReason.InDeepWater);
            }

            return reasons;
        }

        public IEnumerable<Agent> Attendees => _attendees;

        /// <summary>
        /// Measures from the last ticked round. For example, if the ritual was performed at round
        /// 100 and the last tick was at round 150, a window of 50 returns true and a window of 49
        /// returns false. It returns false until the first performance.
        /// </summary>
        public bool WasPerformedWithinLast(int ticks)
        {
            if (_lastTickPerformed == -1)
            {
                return false;
            }

            return (_lastTick - _lastTickPerformed) <= ticks;
        }

        public bool HasJoined(Agent agent)
        {
            return _attendees.Contains(agent);
        }

        public void Join(Agent agent)
        {
            if (_attendees.Contains(agent))
            {
                throw new ArgumentException($"Agent {agent} already attends this ritual", nameof(agent));
            }

            LogForRitual($"{agent} joined");
            _attendees.Add(agent);
        }

        public void Leave(Agent agent)
        {
            if (!_attendees.Contains(agent))
            {
                throw new ArgumentException($"Agent {agent} does not attend this ritual", nameof(agent));
            }

            LogForRitual($"{agent} left");
            _attendees.Remove(agent);
        }

        /// <summary>
        /// With UseAllMedicines, medicine is distributed once for each enabled spiritual upgrade
        /// tree, mapped to that tree's medicine type; otherwise only the selected type is used.
        /// Afterwards each attendee's spiritual need is satisfied by the balancing's change times
        /// the modifier's multiplier, rounded to a whole number.
        /// </summary>
        private void ConcludeRitual()
        {
            if (_modifiers!.UseAllMedicines)
            {
                _enabledTreeTypesFunc()
                    .Select(treeType => treeType.ToMedicineType())
                    .ForEach(DistributeMedicine);
            }
            else
            {
                DistributeMedicine(MedicineType);
            }

            var satisfaction = Mathf.RoundToInt(_balancing!.SpiritualNeedChange * _modifiers!.SpiritualNeedSatisfactionMultiplier);
            _attendees.ForEach(agent => agent.Needs.Spiritual.Satisfy(satisfaction));

            OnRitualConcluded?.Invoke(_attendees);
        }

        /// <summary>
        /// The ritual amount for the current number of attendees is split evenly and then scaled by
        /// the consumption multiplier, while progress is based on the unsplit, unscaled total. For
        /// example, 12 units for 4 attendees with a 0.5 multiplier gives each agent 1.5. When
        /// hunger is reduced, each agent eats 2 wild herbs, and a progress multiplier of 1.5
        /// reports 18 progress.
        /// </summary>
        private void DistributeMedicine(MedicineType type)
        {
            var numberOfAttendees = _attendees.Count;
            var amountOfMedicineToPerformRitual = _medicineDistributions
                .GetDistribution(type.ToMedicineConsumption())
                .GetForRitual(numberOfAttendees);
            var totalMedicineToConsume = amountOfMedicineToPerformRitual / numberOfAttendees;
            totalMedicineToConsume *= _modifiers!.MedicineConsumptionMultiplier;

            foreach (var agent in _attendees)
            {
                agent.RitualStats.RegisterAttendedRitual(type);
                agent.ConsumeMedicine(type.ToResourceType(), totalMedicineToConsume);
                if (_modifiers.ShouldRitualReduceHunger(this))
                {
                    var wildHerbsToEat = Mathf.CeilToInt(totalMedicineToConsume);
                    agent.Eat(wildHerbsToEat);
                }
            }

            var spiritualUpgradesProgress =
                Mathf.RoundToInt(amountOfMedicineToPerformRitual * _modifiers.SpiritualUpgradesProgressMultiplier);
            OnSpiritualProgressGained?.Invoke(type, spiritualUpgradesProgress);
        }

        /// <summary>
        /// The quadrant id sits in the logging context only for this one message and is removed
        /// right after it.
        /// </summary>
        private void LogForRitual(string message)
        {
            MDC.Put(MDCKey.Quadrant, _quadrantId);
            Logger.LogInfo(message);
            MDC.Remove(MDCKey.Quadrant);
        }

        /// <summary>
        /// The live attendee set is passed to the DTO, and the remaining cooldown is not part of
        /// it.
        /// </summary>
        public RitualDto ToDto()
        {
            return new RitualDto(_quadrantId, _cycleInTicks, _status, MedicineType, _attendees, _lastTickPerformed);
        }
    }
}
