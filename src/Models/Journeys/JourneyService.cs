/*
 * Creates, restores, saves and advances expedition journeys, and drives them from the game tick.
 * On each tick it ticks the explorers of every Ongoing or Started journey, then moves at most one
 * of them to its next step, either once enough ticks have passed or because a step was forced.
 * Each Ongoing step draws a weighted random event, and unseen events are preferred. Every Journey
 * gets delegates back into this service, so concluding a journey, granting perks or resources,
 * numbering journeys and explorers joining or dying all run here. All journeys share the
 * center-account inventory, the per-destination journey counter and the forced-step index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.Journeys.Events;
using RALVALOR.Core.Models.Journeys.Events.Categories;
using RALVALOR.Core.Models.Journeys.Events.Options.Conditions;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects;
using RALVALOR.Core.Models.Journeys.Inventory;
using RALVALOR.Core.Models.Journeys.Perks;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Sectors;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;
using ResourceModifiers = RALVALOR.Core.Balancings.Modifiers;

namespace RALVALOR.Core.Models.Journeys
{
    /// <summary>
    /// Works as a tick receiver, a persistence service and a persistence observer, and Zenject
    /// initializes it after construction.
    /// </summary>
    public class JourneyService : IJourneyService, Time.ITickable, IPersistenceService, IPersistenceObserver, IInitializable
    {
        private readonly IJourneyRepository _repository;
        private readonly ResourceModifiers _modifiers;
        private readonly IJourneyEventOptionConditions _optionConditions;
        private readonly ISelectedJourneyService _selectedJourneyService;
        private readonly ISectorExplorationService _sectorExplorationService;
        private readonly IResourceAccountService _resourceAccountService;
        private readonly IAgentService _agentService;
        private readonly IPerkService _perkService;
        /// <summary>
        /// This is keyed by item type and built with ToDictionary, so two definitions with the same
        /// Type make the constructor throw.
        /// </summary>
        private readonly IDictionary<JourneyItem, IJourneyItemPerkDefinition> _journeyItemPerkDefinitions;
        private readonly ITickService _tickService;
        private readonly Balancing _balancing;
        private readonly IQuadrantService _quadrantService;
        /// <summary>
        /// One inventory view over the tribe's center resource account, passed to every journey
        /// that is created or loaded.
        /// </summary>
        private readonly JourneyInventory _centerAccountInventory;
        /// <summary>
        /// Counts the journeys sent to each destination. It is not saved directly; Load rebuilds it
        /// by counting again every journey that has left Loadout.
        /// </summary>
        private readonly IDictionary<JourneyDestination, int> _journeysSentToQuadrants = new Dictionary<JourneyDestination, int>();

        private readonly Dictionary<JourneyEventId, IJourneyEventDefinition> _eventDefinitionsById;
        private readonly IList<IJourneyEventCategory> _eventCategories;
        private readonly IJourneyEventCategory _defaultEventCategory;
        public IReactiveCollection<IJourney> Journeys { get; } = new ReactiveCollection<IJourney>();
        /// <summary>
        /// A value of -1 means no forced step. Each ForceNextStep call adds one, and Tick takes the
        /// value modulo the number of ready journeys. For example, after two calls the value is 1,
        /// so with three ready journeys the one at index 1 advances at once.
        /// </summary>
        private int _forceNextStepIndex = -1;

        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(JourneyService));

        [Inject]
        public JourneyService(IJourneyRepository repository, JourneyEventCategories categories,
            ResourceModifiers modifiers, IJourneyEventOptionConditions optionConditions,
            ISelectedJourneyService selectedJourneyService,
            ISectorExplorationService sectorExplorationService, IResourceAccountService resourceAccountService,
            IAgentService agentService, IList<IJourneyItemPerkDefinition> journeyItemPerkDefinitions,
            IPerkService perkService, ITickService tickService, Balancing balancing, IQuadrantService quadrantService)
        {
            _repository = repository;
            _modifiers = modifiers;
            _optionConditions = optionConditions;
            _selectedJourneyService = selectedJourneyService;
            _sectorExplorationService = sectorExplorationService;
            _resourceAccountService = resourceAccountService;
            _agentService = agentService;
            _perkService = perkService;
            _journeyItemPerkDefinitions =
                journeyItemPerkDefinitions.ToDictionary(definition => definition.Type, definition => definition);

            // Built with ToDictionary, so a duplicate event id throws here, at construction.
            _eventDefinitionsById = categories.AllEvents.ToDictionary(evt => evt.Id, evt => evt);
            _eventCategories = categories.EnabledCategories;
            _defaultEventCategory = categories.DefaultCategory;

            _tickService = tickService;
            _balancing = balancing;
            _quadrantService = quadrantService;

            // Six slots, one for each resource type added below, each with capacity int.MaxValue.
            _centerAccountInventory = new JourneyInventory(6, int.MaxValue, false);
            _centerAccountInventory.AddResourceStorageSlot(resourceAccountService.Center, ResourceType.Wood);
            _centerAccountInventory.AddResourceStorageSlot(resourceAccountService.Center, ResourceType.Food);
            _centerAccountInventory.AddResourceStorageSlot(resourceAccountService.Center, ResourceType.Stone);
            _centerAccountInventory.AddResourceStorageSlot(resourceAccountService.Center, ResourceType.GreenMedicine);
            _centerAccountInventory.AddResourceStorageSlot(resourceAccountService.Center, ResourceType.RedMedicine);
            _centerAccountInventory.AddResourceStorageSlot(resourceAccountService.Center, ResourceType.YellowMedicine);
        }

        /// <summary>
        /// Runs once after injection, so bad event data fails at startup and not in the middle of a
        /// journey.
        /// </summary>
        public void Initialize()
        {
            ValidateJourneyEffects();
        }

        private void ValidateJourneyEffects()
        {
            // Collects a path such as eventId.optionId.outcomeId[index] for each null effect, so
            // the error can point to every broken entry.
            var indexOfNullEffect = new List<string>();
            foreach (var eventDefinition in _eventDefinitionsById.Values)
            {
                foreach (var eventOptionDefinition in eventDefinition.Options)
                {
                    foreach (var outcomeDefinition in eventOptionDefinition.Outcomes)
                    {
                        var effects = outcomeDefinition.Effects;
                        var effectIndex = 0;
                        foreach (var effect in effects)
                        {
                            if (effect == null)
                            {
                                indexOfNullEffect.Add($"{eventDefinition.Id}.{eventOptionDefinition.Id}.{outcomeDefinition.Id}[{effectIndex}]");
                            }

                            effectIndex++;
                        }
                    }
                }
            }

            // The throw comes only after the full scan, so a single exception lists every null
            // effect.
            if (indexOfNullEffect.Count > 0)
            {
                throw new Exception($"The following Journey effects are null:\n{string.Join("\n", indexOfNullEffect)}" );
            }
        }

        public event JourneyExplorerDiedHandler OnJourneyExplorerDied;
        public IJourney Create(IJourneyBuilding journeyBuilding)
        {
            // Post-increment: the journey takes the current NextId, and the repository counter
            // moves on for the next journey.
            var id = _repository.NextId++;
            var balancing = _balancing.Journey;
            var inventory = CreateInventory(id);
            var rewards =
                new JourneyInventory(balancing.RewardsNumberOfSlots, balancing.CapacityPerRewardsResourceSlot, true);
            // A new journey starts in Loadout, bound for the first JourneyDestination value, with
            // no step ticks, no return step, no events and no finished stats. The delegates let
            // the Journey call back into this service.
            var journey = new Journey(id, JourneyStatus.Loadout, false,
                RALVALOR.Core.Util.Enums.GetValues<JourneyDestination>().First(), _tickService.Tick, _modifiers.Journey,
                new List<int>(), null, inventory, _centerAccountInventory, rewards,
                new List<IJourneyEvent>(), _balancing.Journey.StatsChanges, null, Create, OnJourneyConcludedCallback,
                AddPerkToTribe, AddResourcesToTribe, DetermineJourneyNumber, ExplorerJoins, ExplorerDied, destination => IsQuadrantUnavailable(destination.ToQuadrant()))
            {
                Building = journeyBuilding
            };
            // Explorers are initialized and added to the scene before the journey shows up in
            // Journeys.
            journey.Explorers.Initialize().AddToScene();
            Journeys.Add(journey);
            return journey;
        }

        public IJourney FindExisting(IJourneyBuilding journeyBuilding)
        {
            // Reads the repository, so only journeys from the last Save or Load are found. First
            // throws if no unconcluded DTO matches this building, or if Load did not put that
            // journey into Journeys.
            var id = _repository.FindAll()
                .Where(dto => !dto.IsConcluded && dto.JourneyBuildingId == journeyBuilding.Id)
                .Select(dto => dto.Id).First();
            var journey = Journeys.First(journey => journey.Id == id);
            journey.Building = journeyBuilding;
            journey.Explorers.Initialize().AddToScene();
            return journey;
        }

        /// <summary>
        /// This is a lazy iterator. Each journey gets its building and a rebuilt explorer list only
        /// when the caller enumerates that element.
        /// </summary>
        public IEnumerable<IJourney> FindAllConcluded(IJourneyBuilding journeyBuilding)
        {
            var enumerable = _repository.FindAll()
                .Where(dto => dto.IsConcluded && dto.JourneyBuildingId == journeyBuilding.Id);
            foreach (var dto in enumerable)
            {
                var journey = Journeys.First(journey => journey.Id == dto.Id);
                journey.Building = journeyBuilding;
                // The capacity is unlimited, so every archived explorer can be registered again,
                // whatever the journey's normal limit.
                var registration = new Registration<Agent>(RegistrationType.Explorers, false)
                    { Capacity = Int32.MaxValue };
                foreach (var explorerId in dto.ArchivedExplorers)
                {
                    registration.Register(_agentService.FindById(explorerId).Value);
                }

                journey.Explorers = new JourneyExplorers(registration, _modifiers.Journey, journey.ModificationsContext);
                yield return journey;
            }
        }

        public IJourneyItemPerkDefinition FindJourneyItemPerkDefinitionByType(JourneyItem journeyItem)
        {
            if (_journeyItemPerkDefinitions.TryGetValue(journeyItem, out var result))
            {
                return result;
            }

            // Unknown item types fail loudly, with no default.
            throw new ArgumentException("no definition defined", nameof(journeyItem));
        }

        public IEnumerable<IJourneyEventDefinition> EventDefinitions => _eventDefinitionsById.Values;

        public void Save()
        {
            // The repository is cleared first, so journeys dropped from Journeys, for example by
            // OnLoaded, leave no stale DTO behind.
            _repository.RemoveAll();
            Journeys.ForEach(journey => _repository.Save(journey.ToDto()));
        }

        public void Load()
        {
            _repository.FindAll().ForEach(dto =>
            {
                // Each saved journey gets a fresh perk-decorated inventory, and its saved slots
                // are added back below.
                var inventory = CreateInventory(dto.Id);

                // The list starts empty and is filled after the Journey exists, because
                // CreateEvent needs the journey instance.
                var events = new List<IJourneyEvent>();

                foreach (var slot in dto.Inventory.Dtos)
                {
                    inventory.AddSlot(slot.Identifier, slot.Amount);
                }

                // Loadout journeys were never sent anywhere, so only the others count toward their
                // destination. The return value is discarded because JourneyNumber is read from
                // the DTO.
                if (dto.Status != JourneyStatus.Loadout)
                {
                    DetermineJourneyNumber(dto.Destination);
                }

                var journey = new Journey(dto.Id, dto.Status, dto.IsConcluded, dto.Destination,
                    _tickService.Tick, _modifiers.Journey, dto.StepTicksIncludingStart,
                    dto.ReturnedAtStep, inventory, _centerAccountInventory, new JourneyInventory(_balancing.Journey.RewardsNumberOfSlots, _balancing.Journey.CapacityPerRewardsResourceSlot, true),
                    events, _balancing.Journey.StatsChanges, dto.FinishedReachedHomeStatsChanges?.ToModel(), Create, OnJourneyConcludedCallback,
                    AddPerkToTribe, AddResourcesToTribe,
                    DetermineJourneyNumber, ExplorerJoins, ExplorerDied, destination => IsQuadrantUnavailable(destination.ToQuadrant()))
                {
                    JourneyNumber = dto.JourneyNumber,
                    TravelTimeToNextSectorMultiplier = dto.TravelTimeToNextSectorMultiplier,
                };

                dto.Events.ForEach(evtDto =>
                {
                    // The indexer throws KeyNotFoundException if a saved event id has no
                    // definition.
                    var eventDefinition = _eventDefinitionsById[evtDto.Id];
                    events.Add(CreateEvent(journey, eventDefinition, evtDto));
                });

                // Runs only after all events are restored, since it needs them in place.
                journey.RestoreChosenEventOptions();

                Journeys.Add(journey);
            });
        }

        private Agent ExplorerJoins(IJourney journey)
        {
            // The new explorer spawns at the building's center in its quadrant. Discontent and
            // fear are worked out inside the explorer's own modifications context before it is
            // sent on the journey and registered.
            var explorer = _agentService.SpawnAgent(journey.Building.Center, journey.Building.QuadrantId);
            explorer.ModificationsContext.Run(() =>
            {
                explorer.Discontent.CalculateDiscontent();
                explorer.Fear.CalculateFear();
            });
            explorer.SendOnJourney();
            journey.AddExplorer(explorer, null);

            return explorer;
        }

        /// <summary>
        /// Runs after loading has finished. Any journey that no building claimed through
        /// FindExisting or FindAllConcluded is removed. The ToArray snapshot lets Journeys be
        /// changed while looping.
        /// </summary>
        public void OnLoaded()
        {
            foreach (var journey in Journeys.Where(j => j.Building == null).ToArray())
            {
                Logger.LogDebug($" Remove journey id={journey.Id} without building");
                Journeys.Remove(journey);
            }
        }

        public void Tick(Time.Tick tick)
        {
            // First pass: every active journey ticks its explorers inside its own modifications
            // context, even those that do not advance this tick.
            foreach (var journey in Journeys)
            {
                switch (journey.Status)
                {
                    case JourneyStatus.Ongoing:
                    case JourneyStatus.Started:
                        journey.ModificationsContext.Run(() =>
                        {
                            journey.Explorers.Tick(tick);
                        });
                        break;
                }
            }

            // A fixed array of active journeys, so an index stays stable for the forced-step
            // modulo below.
            var readyForNextStep = Journeys.Where(journey =>
            {
                switch (journey.Status)
                {
                    case JourneyStatus.Ongoing:
                    case JourneyStatus.Started:
                        return true;
                    default:
                        return false;
                }
            }).ToArray();

            for (var index = 0; index < readyForNextStep.Length; index++)
            {
                var journey = readyForNextStep[index];
                // A journey advances once TicksSinceLastStep reaches TicksBetweenSteps times
                // (journey multiplier + global multiplier - 1). For example, 100 ticks between
                // steps, a journey multiplier of 1.5 and a global multiplier of 1 give 150 ticks.
                // A forced step whose index matches skips this check.
                if (!(journey.TicksSinceLastStep >= _balancing.Journey.TicksBetweenSteps * (
                    journey.TravelTimeToNextSectorMultiplier +
                    _modifiers.Journey.TravelTimeMultiplier - 1)) &&
                    !(ForceNextStepEnabled && _forceNextStepIndex % readyForNextStep.Length == index))
                {
                    continue;
                }

                // The forced step is cleared as soon as any journey advances while forcing is on,
                // even if that journey had reached its threshold on its own.
                if (ForceNextStepEnabled)
                {
                    ResetForceNextStep();
                }

                // The event-set multiplier lasts for one leg only and goes back to 1 once used.
                journey.TravelTimeToNextSectorMultiplier = 1;
                OnNextStep(journey);
                // At most one journey advances per tick. Others that are due advance on later
                // ticks.
                break;
            }
        }

        private void OnNextStep(IJourney journey)
        {
            // NextStep can change the status, so an event is drawn only if the journey is still
            // Ongoing afterwards.
            journey.NextStep();

            if (journey.Status == JourneyStatus.Ongoing)
            {
                // Stats changes are calculated before the event is created and then attached to
                // it.
                var statsChanges = journey.CreateStatsChanges();
                statsChanges.Calculate();
                // A weighted pick among enabled categories that match the journey state. It can be
                // null, which the null-conditionals below handle.
                var category = _eventCategories.Where(c => c.Matches(journey.State))
                    .TakeRandomOne(c => c.Weight);
                // Fallback order: an unseen event from the chosen category, then an unseen one
                // from the default category, then any event from the chosen category, then any
                // from the default. Repeats happen only when nothing unseen is left.
                var eventDefinition = category?.EnabledEvents
                    .Where(d => journey.Events.All(evt => evt.Id != d.Id))
                    .TakeRandomOne(d => d.Weight) ??
                    _defaultEventCategory.EnabledEvents
                    .Where(d => journey.Events.All(evt => evt.Id != d.Id))
                    .TakeRandomOne(d => d.Weight) ?? category?.EnabledEvents
                    .TakeRandomOne(d => d.Weight) ?? _defaultEventCategory.EnabledEvents.TakeRandomOne(d => d.Weight);
                var evt = CreateEvent(journey, eventDefinition);
                evt.StatsChanges = statsChanges;
                journey.TriggerNextEvent(evt);
            }

            // The selected journey follows the journey that just stepped, whatever its new status.
            _selectedJourneyService.Select(journey);
        }

        private JourneyInventoryJourneyPerkDecorator CreateInventory(int id)
        {
            // Wraps a plain inventory sized by balancing in a perk decorator that knows the
            // journey id and the modifiers, and looks up item perks through
            // FindJourneyItemPerkDefinitionByType.
            return new(
                new JourneyInventory(_balancing.Journey.InventoryNumberOfSlots,
                    _balancing.Journey.CapacityPerInventoryResourceSlot, true), id, _modifiers,
                FindJourneyItemPerkDefinitionByType);
        }

        private IJourneyEvent CreateEvent(IJourney journey, IJourneyEventDefinition definition,
            JourneyEventDto dto = null)
        {
            // With a DTO the event is rebuilt exactly as saved. Without one a fresh event is drawn
            // from the journey's current state.
            if (dto != null)
            {
                var chosenOptions = definition.GetOptions(journey, dto.Options);
                var chosenOptionOutcomeEffectResults = new List<IJourneyEventEffectResult>();
                // Resolves saved agent ids back to live agents. It is shared by the explorer lists
                // and the effect results that refer to agents.
                Func<int, Agent> findAgent = (agentId) => _agentService.FindById(agentId).Value;
                foreach (var dtoResult in dto.ChosenOptionOutcomeEffectResults)
                {
                    // Turns each saved effect-result DTO into its model type. Only the
                    // explorer-death and explorer-join results need findAgent, and any type not
                    // listed throws.
                    var result = dtoResult switch
                    {
                        Events.Options.Outcomes.Effects.Types.GetJourneyItem.GetJourneyItemEffectResultDto
                            goiDto => goiDto.ToModel(),
                        Events.Options.Outcomes.Effects.Types.GetResources.GetResourcesEffectResultDto gResDto => gResDto.ToModel(),
                        Events.Options.Outcomes.Effects.Types.LoseResources.LoseResourcesEffectResultDto loseResDto => loseResDto.ToModel(),
                        Events.Options.Outcomes.Effects.Types.Needs.ChangeNeedEffectResultDto changeNeedDto => changeNeedDto.ToModel(),
                        Events.Options.Outcomes.Effects.Types.RandomExplorersDie.RandomExplorersDieEffectResultDto randomExplorersDieDto => randomExplorersDieDto.ToModel(findAgent),
                        Events.Options.Outcomes.Effects.Types.ExplorerJoins.ExplorerJoinsResultDto explorerJoinsDto => explorerJoinsDto.ToModel(findAgent),
                        Events.Options.Outcomes.Effects.Types.ChangeDiscontent.ChangeDiscontentEffectResultDto
                            changeDcDto => changeDcDto.ToModel(),
                        Events.Options.Outcomes.Effects.Types.ChangeFear.ChangeFearEffectResultDto
                            changeFearDto => changeFearDto.ToModel(),
                        Events.Options.Outcomes.Effects.Types.ChangeTravelTimeToNextSector.ChangeTravelTimeToNextSectorEffectResultDto
                            changeSectorTimeDto => changeSectorTimeDto.ToModel(),
                        _ => throw new ArgumentException($"Type of {dtoResult.GetType()} is not mapped to entity")
                    };

                    chosenOptionOutcomeEffectResults.Add(result);
                }

                var explorers = dto.ExplorerIds.Select(findAgent).ToList();
                var randomExplorers = dto.RandomExplorerIds.Select(findAgent).ToList();
                return new JourneyEvent(definition, chosenOptions, explorers, randomExplorers, dto
                        .ChosenOptionIndex, dto.ChosenOptionOutcomeIndex, chosenOptionOutcomeEffectResults,
                    dto.ContinueOrReturnStatus)
                { StatsChanges = dto.StatsChanges.ToModel() };
            }
            else
            {
                // Options are filtered by the option conditions against the current state. Random
                // explorers are a shuffled order of the current registrants.
                var options = definition.GetOptions(_optionConditions, journey.State, journey);
                var explorers = journey.Explorers.Registration.Registrants;
                var randomExplorers = explorers.Shuffle();
                return new JourneyEvent(definition, options, explorers, randomExplorers);
            }
        }


        /// <summary>
        /// Called by a Journey when it concludes. Research points are granted even when exploring
        /// is skipped.
        /// </summary>
        private void OnJourneyConcludedCallback(JourneyDestination destination, int sectorsToExplore)
        {
            ExploreSectors(destination.ToQuadrant(), sectorsToExplore);
            AddResearchPoints(sectorsToExplore);
        }

        private bool IsQuadrantUnavailable(QuadrantId quadrantId) => _quadrantService.GetQuadrant(quadrantId).Status.IsUnavailable();

        /// <summary>
        /// Exploring an unavailable quadrant is skipped without error.
        /// </summary>
        private void ExploreSectors(QuadrantId quadrantId, int sectorsToExplore)
        {
            if (IsQuadrantUnavailable(quadrantId))
            {
                return;
            }

            _sectorExplorationService.Explore(quadrantId, sectorsToExplore);
        }

        /// <summary>
        /// For example, a gain of 2 per sector over 3 sectors adds 6 research points. A gain of
        /// zero or less adds nothing.
        /// </summary>
        private void AddResearchPoints(int sectorsExplored)
        {
            var researchPointsGain = _modifiers.Journey.ResearchPointGainPerSectorExplored;
            if (researchPointsGain <= 0)
            {
                return;
            }

            var researchPoints = researchPointsGain * sectorsExplored;
            _resourceAccountService.Center.Add(ResourceType.ResearchPoints, researchPoints);
        }

        private void AddPerkToTribe(Models.Perks.Definitions.PerkType perkType)
        {
            _perkService.Add(perkType);
        }

        private void AddResourcesToTribe(ResourceType type, float amount)
        {
            _resourceAccountService.Center.Add(type, amount);
        }
        
        /// <summary>
        /// TryAdd fails if the key exists, and then the count goes up. For example, the first
        /// journey to a destination gets 1 and the second gets 2.
        /// </summary>
        private int DetermineJourneyNumber(JourneyDestination destination)
        {
            if (!_journeysSentToQuadrants.TryAdd(destination, 1))
            {
                _journeysSentToQuadrants[destination]++;
            }

            return _journeysSentToQuadrants[destination];
        }

        private bool ForceNextStepEnabled => _forceNextStepIndex >= 0;

        /// <summary>
        /// The first call moves the index from -1 to 0, which turns forcing on. Calls before the
        /// next step move the choice on to another ready journey.
        /// </summary>
        public void ForceNextStep()
        {
            _forceNextStepIndex++;
        }

        private void ResetForceNextStep()
        {
            _forceNextStepIndex = -1;
        }

        /// <summary>
        /// Passes the death on to subscribers of OnJourneyExplorerDied, if there are any.
        /// </summary>
        private void ExplorerDied(Agent agent)
        {
            OnJourneyExplorerDied?.Invoke(agent);
        }
    }
}
