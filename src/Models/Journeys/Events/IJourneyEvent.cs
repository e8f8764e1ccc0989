/*
 * A runtime journey event holds its options and records the chosen option, its outcome and the
 * resulting effect results. It then tracks the follow-up decision made through Continue, Return,
 * KeepOnReturning or AcknowledgeAllDied, and raises a parameterless OnChanged. ToDto converts it
 * to a JourneyEventDto. IJourneyEventDefinition holds the static side: id, background, weight and
 * option definitions.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Backgrounds;
using RALVALOR.Core.Models.Journeys.Events.Options;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects;
using RALVALOR.Core.Models.Journeys.Inventory;

namespace RALVALOR.Core.Models.Journeys.Events
{
    public interface IJourneyEvent
    {
        event JourneyEventChangedHandler OnChanged;
        JourneyEventDto ToDto();
        IList<IJourneyEventOption> Options { get; }
        JourneyEventId Id { get; }
        BackgroundId Background { get; }
        bool WasChosen { get; }
        IJourneyEventOption ChosenOption { get; }
        IJourneyEventOutcome Outcome { get; }
        /// <summary>
        /// Holds the effect results of the chosen option's outcome, which are kept apart from the
        /// IJourneyEventOutcome in Outcome.
        /// </summary>
        IList<IJourneyEventEffectResult> ChosenOptionOutcomeEffectResults { get; }
        JourneyEventContinueOrReturnStatus ContinueOrReturnStatus { get; }
        /// <summary>
        /// StatsChanges is the only settable member, so code outside the event can replace the
        /// stats changes attached to it.
        /// </summary>
        JourneyStatsChanges StatsChanges { get; set; }
        IList<Agent> RandomExplorers { get; }
        JourneyEventContext Context { get; }
        void ChooseOption(IJourneyEventOption option);
        void Continue();
        void Return();
        void KeepOnReturning();
        void AcknowledgeAllDied();
    }


    public delegate void JourneyEventChangedHandler();

    /// <summary>
    /// Values are assigned explicitly and are not contiguous: 14 is unused and numbering runs from
    /// 1 to 33.
    /// </summary>
    public enum JourneyEventId
    {
        TheForge = 1,
        TheSwamp = 2,
        TheGreenTerror = 3,
        GreaterPurpose = 4,
        GazesBack = 5,
        FeedingWaters = 6,
        NoHarm = 7,
        InnerInvasion = 8,
        TheWoundedBeast = 9,
        FireAndStone = 10,
        NewRemedies = 11,
        KingToGod = 12,
        FoodForMind = 13,
        SanctuaryOfLight = 15,
        PickyEaters = 16,
        ThreatFromWithin = 17,
        MadnessOfSpirit = 18,
        TimeToTrip = 19,
        DesperateTimes = 20,
        EmbracedByFire = 21,
        WhatLurks = 22,
        UnwantedAttention = 23,
        YourOwnGood = 24,
        MountainPass = 25,
        Gate = 26,
        TwistingPaths = 27,
        WoundedSurvivor = 28,
        CallToRest = 29,
        EarthlyRest = 30,
        NoAlternative = 31,
        Hunted = 32,
        RelicEvent = 33
    }

    /// <summary>
    /// Option definitions here are IJourneyEventOptionDefinition items; the runtime
    /// IJourneyEvent.Options holds IJourneyEventOption instances instead.
    /// </summary>
    public interface IJourneyEventDefinition
    {
        JourneyEventId Id { get; }
        BackgroundId Background { get; }
        int Weight { get; }
        IEnumerable<IJourneyEventOptionDefinition> Options { get; }
    }
}
