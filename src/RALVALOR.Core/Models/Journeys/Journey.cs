/*
 * Runs one exploration journey as a state machine, from loadout through steps and events to its
 * conclusion. Start records the first tick and sends the registered explorers out. After that,
 * each NextStep appends a tick, and each TriggerNextEvent adds an event that must be answered with
 * ChooseEventOption and then Continue, Return or AcknowledgeAllDied before the next step. The list
 * of step ticks is the shared clock: its count minus one is CurrentStep, and ReturnedAtStep marks
 * where the way home began. Once the journey has finished, Conclude pays out or discards the
 * inventory, archives the explorers and hands the building a fresh journey from an injected
 * factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Journeys;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.Journeys.Inventory;
using RALVALOR.Core.Models.Journeys.Events;
using RALVALOR.Core.Models.Journeys.Events.Options;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Util.Logging;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys
{
    /// <summary>An <see cref="IJourney"/> where agents are exploring, with handmade <see cref="JourneyEvent"/>s happening at certain <see cref="IJourneyState"/> intervals.</summary>
    public class Journey : IJourney
    {
        /// <summary>The Id.</summary>
        public int Id { get; }

        /// <inheritdoc />
        public event JourneyChangedHandler OnChanged;

        /// <inheritdoc />
        public event JourneyStatusChangedHandler OnStatusChanged;

        /// <inheritdoc />
        public event JourneyEventTriggeredHandler OnEventTriggered;

        /// <inheritdoc />
        public ModificationsContext ModificationsContext { get; }

        /// <inheritdoc />
        public JourneyStatus Status
        {
            get => _status;
            private set
            {
                // OnStatusChanged is raised only when the value really differs, so assigning the
                // same status is silent; the constructor writes the field directly and raises
                // nothing.
                if (_status != value)
                {
                    _status = value;
                    OnStatusChanged?.Invoke(value);
                }
            }
        }

        /// <summary>Determines if the last <see cref="JourneyEvent"/> has passed its confirmation.</summary>
        public JourneyEventStatus LatestEventStatus
        {
            get
            {
                // The checks run in this order, and only the last event in Events is looked at:
                // Loadout or no events gives NonePresent, an unanswered event gives
                // ChooseEventOption, a pending continue/return decision gives
                // ChooseContinueOrReturn, and anything else gives Done.
                if (Status == JourneyStatus.Loadout)
                    return JourneyEventStatus.NonePresent;

                if (Events.Count == 0)
                    return JourneyEventStatus.NonePresent;

                if (!Events[Events.Count - 1].WasChosen)
                    return JourneyEventStatus.ChooseEventOption;

                if (!ContinueOrReturnChosen)
                    return JourneyEventStatus.ChooseContinueOrReturn;

                return JourneyEventStatus.Done;
            }
        }

        /// <inheritdoc />
        public bool IsLastReturning => ReturnedAtStep != -1 && ReturnedAtStep < CurrentStep;
        /// <inheritdoc />
        public bool IsReturning(int eventIndex) => IsLastReturning && ReturnedAtStep < (eventIndex + 1);

        /// <inheritdoc />
        public int ReturnedAtStep { get; private set; } = -1;

        /// <inheritdoc />
        public bool ContinueOrReturnChosen { get; private set; } = true;

        /// <inheritdoc />
        public IJourneyState State { get; }

        /// <inheritdoc />
        public JourneyStatsChanges FinishedReachedHomeStatsChanges { get; private set; } = null;

        /// <inheritdoc />
        public bool CanBeStarted => Explorers.Registration.Count > 0;

        /// <inheritdoc />
        public int JourneyNumber { get; set; }

        /// <inheritdoc />
        public void Start()
        {
            // NonePresent holds in Loadout or while Events is empty, so this guard does not look
            // at Status itself.
            if (LatestEventStatus != JourneyEventStatus.NonePresent)
                throw new InvalidOperationException($"{nameof(LatestEventStatus)} must be {JourneyEventStatus.NonePresent}");

            JourneyNumber = _journeyNumberFunc.Invoke(_destination);

            Status = JourneyStatus.Started;
            // The first entry is the start tick, which makes CurrentStep 0; CurrentStep and
            // TicksSinceLastStep throw or fail until this entry exists.
            _stepTicksIncludingStart.Add(_currentTick());

            foreach (var agent in Explorers.Registration.Registrants)
            {
                // The check runs per agent inside the loop, so it happens after Status is already
                // Started and after earlier registrants were sent.
                if(agent.IsOnJourney)
                    throw new InvalidOperationException("Tried to start a journey with agent: " + agent.Name + ", which is already on a journey.");

                agent.SendOnJourney();
            }

            LogForJourney("Started journey");
            OnChanged?.Invoke();
        }

        /// <inheritdoc />
        public void Continue()
        {
            // The guards require a pending decision, at least one living explorer, no return
            // already in progress and no choice made yet for the latest event.
            if (LatestEventStatus != JourneyEventStatus.ChooseContinueOrReturn)
                throw new InvalidOperationException($"{nameof(LatestEventStatus)} must be {JourneyEventStatus.ChooseContinueOrReturn}");
            if (Explorers.Registration.Count == 0)
                throw new InvalidOperationException("Return must not be called when all explorers died");
            if (IsLastReturning)
                throw new InvalidOperationException("Return was already called");
            if (ContinueOrReturnChosen)
                throw new InvalidOperationException("Continue or Return was already called");
            
            LogForJourney("Continued journey");

            // Setting the flag makes LatestEventStatus report Done and lets NextStep run again.
            ContinueOrReturnChosen = true;
            Events[Events.Count - 1].Continue();
            OnChanged?.Invoke();
        }

        /// <inheritdoc />
        public void Return()
        {
            if (LatestEventStatus != JourneyEventStatus.ChooseContinueOrReturn)
                throw new InvalidOperationException($"{nameof(LatestEventStatus)} must be {JourneyEventStatus.ChooseContinueOrReturn}");
            if (Explorers.Registration.Count == 0)
                throw new InvalidOperationException("Return must not be called when all explorers died");
            if (ContinueOrReturnChosen)
                throw new InvalidOperationException("Continue or Return was already called");

            LogForJourney("Returned from journey");

            ContinueOrReturnChosen = true;
            // Recording the current step freezes SectorsExplored at this step and starts the
            // countdown home. For example, a return at step 3 finishes the journey on the next
            // NextStep, when CurrentStep reaches 4.
            ReturnedAtStep = CurrentStep;
            Events[Events.Count - 1].Return();
            OnChanged?.Invoke();
        }

        /// <inheritdoc />
        public void AcknowledgeAllDied()
        {
            if (LatestEventStatus != JourneyEventStatus.ChooseContinueOrReturn)
                throw new InvalidOperationException($"{nameof(LatestEventStatus)} must be {JourneyEventStatus.ChooseContinueOrReturn} but was {LatestEventStatus}");
            // This is the counterpart of Continue and Return: it only applies once the explorer
            // registration is empty.
            if (Explorers.Registration.Count > 0)
                throw new InvalidOperationException("There must be any explorers when calling AcknowledgeAllDied");

            ContinueOrReturnChosen = true;
            Events[Events.Count - 1].AcknowledgeAllDied();

            // The journey finishes here directly, without NextStep, and no
            // FinishedReachedHomeStatsChanges are computed.
            Status = JourneyStatus.FinishedAllDied;
            OnChanged?.Invoke();
        }

        /// <inheritdoc />
        public bool IsPreparingForConclusion { get; private set; }

        /// <inheritdoc />
        public void PrepareForConclusion()
        {
            if (Status != JourneyStatus.FinishedAllDied && Status != JourneyStatus.FinishedReachedHome)
                throw new InvalidOperationException($"{nameof(Status)} must be {JourneyStatus.FinishedAllDied} or {JourneyStatus.FinishedReachedHome}");
            if (IsPreparingForConclusion)
                throw new InvalidOperationException("PrepareForConclusion was already called");

            // This only sets a flag for observers; Conclude clears it again.
            IsPreparingForConclusion = true;

            OnChanged?.Invoke();
        }

        /// <inheritdoc />
        public void Conclude()
        {
            if (Status != JourneyStatus.FinishedAllDied && Status != JourneyStatus.FinishedReachedHome)
                throw new InvalidOperationException($"{nameof(Status)} must be {JourneyStatus.FinishedAllDied} or {JourneyStatus.FinishedReachedHome}");
            if (IsConcluded)
                throw new InvalidOperationException("Conclude was already called");

            // The flag is set before the work below, so a second call throws. Once it is true,
            // setting Building no longer rebuilds Explorers, which keeps the archived set made by
            // ArchiveExplorers.
            IsConcluded = true;
            IsPreparingForConclusion = false;

            // On reaching home, the inventory goes to the tribe, the explorers are archived and
            // the explored sectors are reported; if all died, the inventory is simply discarded.
            if (Status == JourneyStatus.FinishedReachedHome)
            {
                TransferInventory();
                ArchiveExplorers();
                ExploreSectors();
            }
            else if (Status == JourneyStatus.FinishedAllDied)
            {
                EmptyInventory();
            }
            
            LogForJourney("Concluded journey");

            // Runs last, so the concluded journey is fully settled before it is stored and
            // replaced on the building.
            CreateNewJourney();

            OnChanged?.Invoke();
        }

        private void TransferInventory()
        {
            // Iterates a snapshot, because Inventory.Remove changes Slots during the loop.
            foreach (IJourneyInventorySlot slot in Inventory.Slots.ToArray())
            {
                if (slot is JourneyResourceInventorySlot resourceSlot)
                    _addResourceToTribe(resourceSlot.ResourceType, resourceSlot.Amount);
                // An item only pays out if it maps to a perk type; otherwise it is removed with
                // nothing granted.
                if (slot is JourneyItemInventorySlot itemSlot)
                {
                    var perk = itemSlot.Item.GetCorrespondingPerkType();
                    if (perk != null)
                        _addPerkToTribe(perk.Value);
                }

                // Every slot is removed with its full amount, whether or not it produced a payout.
                Inventory.Remove(slot.Identifier, slot.Amount);
            }
        }

        private void EmptyInventory()
        {
            Inventory.Clear();
        }

        private void ArchiveExplorers()
        {
            // We don't enforce capacity, because otherwise journeys with deleted explorers will break
            var archivedRegistration = new Registration<Agent>(RegistrationType.Explorers, false)
            {
                Capacity = int.MaxValue
            };

            // For each explorer, in this order: unassign from the building, register in the
            // archive, then mark as returned.
            foreach (var explorer in Explorers.Registration.Registrants)
            {
                explorer.UnassignFromBuilding();
                archivedRegistration.Register(explorer);
                explorer.ReturnFromJourney();
            }

            // Rebuilding Explorers on the archive keeps the journey's explorer list after they
            // leave the building; ToDto reads it once the journey is concluded.
            Explorers = new JourneyExplorers(archivedRegistration, Modifiers, ModificationsContext);
        }

        private void ExploreSectors()
        {
            // SectorsExplored is already capped at ReturnedAtStep here if the party turned back.
            _exploreSectorsAction.Invoke(_destination, SectorsExplored);
        }

        private void CreateNewJourney()
        {
            Building.ConcludedJourneys.Add(this);
            // The factory receives the building, and its result replaces this journey as the
            // building's current one.
            Building.Journey = _newJourneyFunc.Invoke(Building);
        }

        public bool IsConcluded { get; private set; }

        /// <inheritdoc />
        public void ChooseEventOption(IJourneyEventOption option)
        {
            if (LatestEventStatus != JourneyEventStatus.ChooseEventOption)
                throw new InvalidOperationException($"{nameof(LatestEventStatus)} must be {JourneyEventStatus.ChooseEventOption}");

            Events[Events.Count - 1].ChooseOption(option);
            LogForJourney($"Chose event option {option.Index} for event {Events[Events.Count - 1].Id}");
            // Stats are updated after the option's effects are applied.
            Explorers.UpdateStats();

            // Checked after the option is applied, so if the option left no explorers registered,
            // Continue and Return will throw and AcknowledgeAllDied is the next valid call.
            if (Explorers.Registration.Count == 0)
                RewardsInventory.Clear(); // Clear rewards to avoid hoarding/soft-locking second travel speed upgrade

            OnChanged?.Invoke();
        }

        /// <inheritdoc />
        public void RestoreChosenEventOptions()
        {
            foreach (var evt in Events)
            {
                foreach (var result in evt.ChosenOptionOutcomeEffectResults)
                {
                    // Each stored effect result gets its journey and event references set before
                    // Restore runs.
                    result.Journey = this;
                    result.Event = evt;
                    result.Restore();
                }
            }
        }

        /// <inheritdoc />
        public void NextStep()
        {
            // Besides the status check, the latest event must be resolved, because
            // TriggerNextEvent clears ContinueOrReturnChosen.
            if (Status != JourneyStatus.Ongoing && Status != JourneyStatus.Started)
                throw new InvalidOperationException($"Status must be {JourneyStatus.Ongoing} or {JourneyStatus.Started}");
            if (!ContinueOrReturnChosen)
                throw new InvalidOperationException("Continue or Return must be called first");

            // The tick is appended before the finish test, so the test sees the new CurrentStep.
            _stepTicksIncludingStart.Add(_currentTick());

            // A Started journey always moves to Ongoing first, even if the destination is
            // unavailable. After that, the journey ends when the return countdown has elapsed
            // (which needs ReturnedAtStep above 0) or when the destination quadrant is
            // unavailable.
            if (Status == JourneyStatus.Started)
                Status = JourneyStatus.Ongoing;
            else if ((Status == JourneyStatus.Ongoing && ReturnedAtStep > 0 && CurrentStep >= ReturnedAtStep + 1) ||
                     _destinationQuadrantUnavailableFunc(_destination))
            {
                Status = JourneyStatus.FinishedReachedHome;
                // The home stats are computed once, on arrival, and kept for display and ToDto.
                CalculateFinishedReachedHomeStatsChanges();
            }
            
            OnChanged?.Invoke();
        }

        /// <inheritdoc />
        public IList<IJourneyEvent> Events { get; }

        /// <inheritdoc />
        public JourneyModifiers Modifiers { get; }

        /// <inheritdoc />
        public void TriggerNextEvent(IJourneyEvent evt)
        {
            // There is no status precondition. Clearing the flag blocks NextStep until the event
            // is answered and Continue, Return or AcknowledgeAllDied is called.
            ContinueOrReturnChosen = false;
            Events.Add(evt);

            OnEventTriggered?.Invoke(evt);
            OnChanged?.Invoke();
        }

        void CalculateFinishedReachedHomeStatsChanges()
        {
            // Built from the current Inventory and Explorers, so its result depends on the moment
            // it is called.
            FinishedReachedHomeStatsChanges = CreateStatsChanges();
            FinishedReachedHomeStatsChanges.Calculate();
        }

        /// <inheritdoc />
        public void ExplorerDied(Agent explorer)
        {
            // The agent disappears, is then unregistered and then passed to the callback; the drop
            // in registration count is what Continue, Return and AcknowledgeAllDied check.
            explorer.Disappear(DisappearingReason.LostOnJourney);
            Explorers.Registration.Unregister(explorer);
            _onExplorerDied(explorer);
        }

        /// <inheritdoc />
        public Agent ExplorerJoins() => _newExplorerFunc(this);

        /// <inheritdoc />
        public int SectorsExplored
        {
            get
            {
                // Loadout yields 0. After a return, only steps up to ReturnedAtStep count;
                // otherwise the live CurrentStep is used.
                if (Status == JourneyStatus.Loadout)
                    return 0;

                if (ReturnedAtStep >= 0)
                    return CalculateAreasExplored(ReturnedAtStep);

                return CalculateAreasExplored(CurrentStep);
            }
        }

        private int CalculateAreasExplored(int sectorsExplored)
        {
            // Rounds up: 3 steps with a multiplier of 1.5 give 4.5, which becomes 5; step 0 gives
            // 0.
            return Mathf.CeilToInt(sectorsExplored * Modifiers.AreaExplorationMultiplier);
        }

        /// <summary>Checks if a choice must be made by the player in order to continue this journey.</summary>
        public bool ChoiceMustBeMade
        {
            get
            {
                // Loadout and Started never need a choice. Ongoing needs one only while an option
                // or a continue/return decision is pending. Both finished states need one until
                // concluded, and any other status also ends in true.
                switch (Status)
                {
                    case JourneyStatus.Loadout:
                    case JourneyStatus.Started:
                        return false;
                    case JourneyStatus.Ongoing:
                        // Choice MUST be made if any of these.
                        return LatestEventStatus != JourneyEventStatus.NonePresent &&
                               LatestEventStatus != JourneyEventStatus.Done;
                    case JourneyStatus.FinishedReachedHome:
                        {
                            if (IsConcluded)
                                return false;

                            // The break falls through to the final return true, because an
                            // unconcluded finished journey still awaits PrepareForConclusion and
                            // Conclude.
                            break;
                        }

                    case JourneyStatus.FinishedAllDied:
                        {
                            if (IsConcluded)
                                return false;

                            break;
                        }
                }

                return true;
            }
        }

        /// <inheritdoc />
        public int TicksSinceLastStep => _currentTick() - _stepTicksIncludingStart[CurrentStep];

        /// <inheritdoc />
        public int CurrentStep
        {
            get
            {
                // Example: a start tick plus two NextStep calls give 3 entries, so CurrentStep is
                // 2.
                if (_stepTicksIncludingStart.Count == 0)
                    throw new InvalidOperationException("Journey has not been started, please call Start first");
                return _stepTicksIncludingStart.Count - 1;
            }
        }

        /// <inheritdoc />
        public float TravelTimeToNextSectorMultiplier { get; set; } = 1f;

        /// <inheritdoc />
        public JourneyDestination Destination
        {
            get => _destination;
            set
            {
                // Compared before assigning, so OnChanged fires only on a real change.
                var changed = _destination != value;
                _destination = value;
                if (changed)
                    OnChanged?.Invoke();
            }
        }

        /// <inheritdoc />
        public void AddExplorer(Agent explorer, Agent explorerToReplace = null)
        {
            // An explorer joins by becoming a secondary worker of the building, because Explorers
            // wraps the building's SecondaryWorkers.
            if (explorerToReplace != null)
                explorer.AssignAndReplaceBuilding(Building, explorerToReplace, AgentBuildingAssignmentType.Secondary);
            else
                explorer.AssignToBuilding(Building, AgentBuildingAssignmentType.Secondary);
        }

        /// <inheritdoc />
        public IJourneyBuilding Building
        {
            get => _building;
            set
            {
                _building = value;

                // The constructor sets neither Building nor Explorers, so this setter must run
                // before CanBeStarted or any other member that reads Explorers is used.
                if (!IsConcluded)
                    Explorers = new JourneyExplorers(_building.SecondaryWorkers, Modifiers, ModificationsContext);
            }
        }

        /// <inheritdoc />
        public IJourneyInventory Inventory { get; }
        /// <inheritdoc />
        public IJourneyInventory CenterAccountInventory { get; }
        /// <inheritdoc />
        public IJourneyInventory RewardsInventory { get; }

        /// <inheritdoc />
        public IJourneyExplorers Explorers { get; set; }

        /// <inheritdoc />
        public JourneyDto ToDto()
        {
            // Explorer ids are stored only once the journey is concluded; before that, the
            // explorers come from the building's secondary workers.
            IEnumerable<int> explorerIds = IsConcluded ? Explorers.Registration.Registrants.Select(a => a.Id) : Enumerable.Empty<int>();

            return new JourneyDto(
                                Id,
                                Building.Id,
                                explorerIds,
                                Status,
                                IsConcluded,
                                _stepTicksIncludingStart,
                                TravelTimeToNextSectorMultiplier,
                                ReturnedAtStep,
                                Destination,
                                Inventory.ToDto(),
                                Events.Select(evt => evt.ToDto()),
                                FinishedReachedHomeStatsChanges?.ToDto(),
                                JourneyNumber);
        }

        /// <inheritdoc />
        public JourneyStatsChanges CreateStatsChanges() => new JourneyStatsChanges(_statsChangesBalancing, Inventory, Explorers);

        private void LogForJourney(string message)
        {
            // The destination and journey number are attached as logging context for this one
            // message and removed right after, so later log lines do not carry them.
            MDC.Put(MDCKey.JourneyDestination, _destination);
            MDC.Put(MDCKey.JourneyNumber, JourneyNumber);
            Logger.LogInfo(message);
            MDC.Remove(MDCKey.JourneyDestination);
            MDC.Remove(MDCKey.JourneyNumber);
        }

        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(Journey));

        private readonly Func<int> _currentTick;
        /// <summary>
        /// Holds the start tick followed by one tick per NextStep; its count minus one is
        /// CurrentStep, and TicksSinceLastStep reads the entry at that index.
        /// </summary>
        private readonly IList<int> _stepTicksIncludingStart;
        private readonly JourneyStatsChangesBalancing _statsChangesBalancing;
        private readonly Func<IJourneyBuilding, IJourney> _newJourneyFunc;
        private readonly Action<JourneyDestination, int> _exploreSectorsAction;
        private readonly Action<PerkType> _addPerkToTribe;
        private readonly Action<ResourceType, float> _addResourceToTribe;
        private readonly Func<JourneyDestination, int> _journeyNumberFunc;
        private readonly Func<IJourney, Agent> _newExplorerFunc;
        private readonly Action<Agent> _onExplorerDied;
        /// <summary>
        /// Queried on every NextStep after Started; a true result ends the journey as
        /// FinishedReachedHome even without Return.
        /// </summary>
        private readonly Func<JourneyDestination, bool> _destinationQuadrantUnavailableFunc;
        private JourneyStatus _status;
        private JourneyDestination _destination;
        private IJourneyBuilding _building;

        /// <summary>Create a new instance of <see cref="Journey"/>.</summary>
        public Journey(int id, JourneyStatus status, bool isConcluded, JourneyDestination destination, Func<int> currentTick, JourneyModifiers modifiers, IList<int> stepTicksIncludingStart, int? returnedAtStep, IJourneyInventory inventory, IJourneyInventory centerAccountInventory, IJourneyInventory rewardsInventory, IList<IJourneyEvent> events, JourneyStatsChangesBalancing statsChangesBalancing, JourneyStatsChanges finishedReachedHomeStatsChanges, Func<IJourneyBuilding, IJourney> newJourneyFunc, Action<JourneyDestination, int> exploreSectorsAction, Action<PerkType> addPerkToTribe, Action<ResourceType, float> addResourceToTribe, Func<JourneyDestination, int> journeyNumberFunc, Func<IJourney, Agent> newExplorerFunc, Action<Agent> onExplorerDied, Func<JourneyDestination, bool> destinationQuadrantUnavailableFunc)
        {
            Id = id;
            ModificationsContext = new ModificationsContext(id);
            // The field is written directly, so building a journey with a saved status raises no
            // OnStatusChanged.
            _status = status;
            IsConcluded = isConcluded;
            Modifiers = modifiers;
            _currentTick = currentTick;
            _stepTicksIncludingStart = stepTicksIncludingStart;
            // A null value becomes -1, the "not returned" marker that IsLastReturning and
            // SectorsExplored test.
            ReturnedAtStep = returnedAtStep ?? -1;
            Inventory = inventory;
            CenterAccountInventory = centerAccountInventory;
            RewardsInventory = rewardsInventory;
            Events = events;
            _statsChangesBalancing = statsChangesBalancing;
            FinishedReachedHomeStatsChanges = finishedReachedHomeStatsChanges;
            // Runs after Modifiers is assigned, because JourneyState reads
            // Modifiers.StateModifiers.
            State = new JourneyState(this, Modifiers.StateModifiers);
            _newJourneyFunc = newJourneyFunc;
            _exploreSectorsAction = exploreSectorsAction;
            _addPerkToTribe = addPerkToTribe;
            _addResourceToTribe = addResourceToTribe;
            _destination = destination;
            _journeyNumberFunc = journeyNumberFunc;
            _newExplorerFunc = newExplorerFunc;
            _onExplorerDied = onExplorerDied;
            _destinationQuadrantUnavailableFunc = destinationQuadrantUnavailableFunc;
        }
    }
}
