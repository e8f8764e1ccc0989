/*
 * Contracts for journeys. An IJourney groups explorers, three separate inventories, a destination,
 * a building and its triggered events. It exposes its JourneyStatus together with the calls that
 * drive it, and raises change, status and event-triggered notifications. IJourneyService creates
 * and finds journeys per building, ticks, and holds event definitions. ISelectedJourneyService
 * tracks one optional selection. IJourneyState is the read-only view given to event categories and
 * option conditions.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Journeys;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.Journeys.Events;
using RALVALOR.Core.Models.Journeys.Events.Options;
using RALVALOR.Core.Models.Journeys.Inventory;
using RALVALOR.Core.Time;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Util;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Journeys
{
    public interface IJourney
    {
        event JourneyChangedHandler OnChanged;
        event JourneyStatusChangedHandler OnStatusChanged;
        event JourneyEventTriggeredHandler OnEventTriggered;
        int Id { get; }
        ModificationsContext ModificationsContext { get; }
        IJourneyExplorers Explorers { get; set; }
        /// <summary>
        /// explorerToReplace defaults to null, so a call with one argument names no explorer to
        /// replace.
        /// </summary>
        void AddExplorer(Agent explorer, Agent explorerToReplace = null);
        IJourneyInventory Inventory { get; }
        /// <summary>
        /// Inventory, CenterAccountInventory and RewardsInventory are three distinct
        /// IJourneyInventory members.
        /// </summary>
        IJourneyInventory CenterAccountInventory { get; }
        IJourneyInventory RewardsInventory { get; }
        JourneyStatus Status { get; }
        /// <summary>
        /// Takes an event index, so the return state can be asked per event.
        /// IJourneyState.IsReturning is a single flag instead.
        /// </summary>
        bool IsReturning(int eventIndex);
        bool IsLastReturning { get; }
        JourneyDestination Destination { get; set; }
        bool CanBeStarted { get; }
        int ReturnedAtStep { get; }
        void Start();
        void Continue();
        void Return();
        void AcknowledgeAllDied();
        bool ContinueOrReturnChosen { get; }
        bool IsPreparingForConclusion { get; }
        void PrepareForConclusion();
        void Conclude();
        bool IsConcluded { get; }
        void ChooseEventOption(IJourneyEventOption option);
        /// <summary>
        /// Receives the event to trigger from the caller, and OnEventTriggered carries an
        /// IJourneyEvent of the same type.
        /// </summary>
        void TriggerNextEvent(IJourneyEvent evt);
        void ExplorerDied(Agent explorer);
        Agent ExplorerJoins();
        int CurrentStep { get; }
        void NextStep();
        int SectorsExplored { get; }
        bool ChoiceMustBeMade { get; }
        /// <summary>
        /// Settable, so code outside the journey can change this multiplier directly.
        /// </summary>
        float TravelTimeToNextSectorMultiplier { get; set; }
        int TicksSinceLastStep { get; }
        IJourneyState State { get; }
        JourneyStatsChanges FinishedReachedHomeStatsChanges { get; }
        IList<IJourneyEvent> Events { get; }
        JourneyEventStatus LatestEventStatus { get; }
        JourneyModifiers Modifiers { get; }
        IJourneyBuilding Building { get; set; }
        int JourneyNumber { get; }

        JourneyDto ToDto();
        JourneyStatsChanges CreateStatsChanges();
    }

    /// <summary>
    /// Values start at 1, so default(JourneyDestination), which is 0, is not a named direction.
    /// </summary>
    public enum JourneyDestination
    {
        NorthWest = 1,
        North = 2,
        NorthEast = 3,
        SouthWest = 4,
        South = 5,
        SouthEast = 6
    }

    public delegate void JourneyChangedHandler();

    public delegate void JourneyEventTriggeredHandler(IJourneyEvent journeyEvent);

    /// <summary>
    /// Explorer group state. Need, discontent and fear are nullable here, while IJourneyState
    /// returns plain floats for the same three. Initialize returns an IDisposable that the caller
    /// holds.
    /// </summary>
    public interface IJourneyExplorers : ITickable
    {
        event JourneyExplorersChangedHandler OnChanged;
        IRegistration<Agent> Registration { get; }
        /// <summary>
        /// Returns null rather than a number when no value is available.
        /// </summary>
        float? GetNeed(NeedType needType);
        float? Discontent { get; }
        IEnumerable<Modification> DiscontentModifications { get; }
        float? Fear { get; }
        IEnumerable<Modification> FearModifications { get; }
        IDisposable Initialize();
        void UpdateStats();
    }

    public delegate void JourneyExplorersChangedHandler();

    /// <summary>
    /// Read-only snapshot that IJourneyEventCategory.Matches and
    /// IJourneyEventOptionCondition.IsFulfilled evaluate. It covers fear, discontent, needs, step,
    /// return state, explorer count, resource amounts, journey item count and modifiers.
    /// </summary>
    public interface IJourneyState
    {
        float Fear { get; }
        float Discontent { get; }
        float GetNeed(NeedType needType);
        int CurrentStep { get; }
        bool IsReturning { get; }
        int NumberOfExplorers { get; }
        int GetAmountInInventory(ResourceType type);
        int NumberOfJourneyItems { get; }
        JourneyStateModifiers Modifiers { get; }
    }

    /// <summary>
    /// Values start at 1, so a default-initialised status (0) matches no member.
    /// </summary>
    public enum JourneyStatus
    {
        Loadout = 1,
        Started = 2,
        Ongoing = 3,
        FinishedReachedHome = 4,
        FinishedAllDied = 5
    }

    public delegate void JourneyStatusChangedHandler(JourneyStatus status);

    /// <summary>
    /// Tickable owner of all journeys, raising OnJourneyExplorerDied with the dead Agent.
    /// </summary>
    public interface IJourneyService : ITickable
    {
        event JourneyExplorerDiedHandler OnJourneyExplorerDied;
        IJourney Create(IJourneyBuilding journeyBuilding);
        IJourney FindExisting(IJourneyBuilding journeyBuilding);
        IEnumerable<IJourneyEventDefinition> EventDefinitions { get; }
        /// <summary>
        /// Exposed as a UniRx reactive collection, so subscribers can observe journeys being added
        /// or removed.
        /// </summary>
        UniRx.IReactiveCollection<IJourney> Journeys { get; }
        IEnumerable<IJourney> FindAllConcluded(IJourneyBuilding journeyBuilding);
        Perks.IJourneyItemPerkDefinition FindJourneyItemPerkDefinitionByType(JourneyItem journeyItem);
        void ForceNextStep();
    }

    public delegate void JourneyExplorerDiedHandler(Agent agent);

    /// <summary>
    /// Values run from 1 to 6, and 0 is unnamed.
    /// </summary>
    public enum JourneyItem
    {
        SledgeHammers = 1,
        BoarSkull = 2,
        PetrifiedFire = 3,
        RelaxingHerbs = 4,
        RegalCloak = 5,
        TheSkyDisk = 6
    }

    public interface ISelectedJourneyService
    {
        event JourneySelectedHandler OnJourneySelectedChanged;
        /// <summary>
        /// Wrapped in Optional rather than a nullable reference; Select sets it and ClearSelection
        /// clears it.
        /// </summary>
        Optional<IJourney> SelectedJourney { get; }
        void Select(IJourney journey);
        void ClearSelection();
    }

    public delegate void JourneySelectedHandler(IJourney journey);

    /// <summary>
    /// None is the default. The other members match the IJourneyEvent calls Return, Continue,
    /// KeepOnReturning and AcknowledgeAllDied.
    /// </summary>
    public enum JourneyEventContinueOrReturnStatus
    {
        None,
        Return,
        Continue,
        KeepOnReturning,
        AllDied
    }

    /// <summary>
    /// Type of IJourney.LatestEventStatus; NonePresent is the default value.
    /// </summary>
    public enum JourneyEventStatus
    {
        NonePresent,
        ChooseEventOption,
        ChooseContinueOrReturn,
        Done
    }
}
