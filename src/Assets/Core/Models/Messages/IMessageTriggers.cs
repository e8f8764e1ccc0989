/*
 * Registration surface that triggered event definitions fill in through TriggeredBy. Each method
 * names a game occurrence the message should react to. Some narrow it with a value such as a tree,
 * quadrant, building type, act or stage. Others take a predicate that decides per occurrence
 * whether it counts. Several occurrences come as overload pairs: a general form and a narrowed
 * one.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.NightHorn;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.SpiritualUpgrades;

namespace RALVALOR.Core.Models.Messages
{
    public interface IMessageTriggers
    {
        void OnAgentDisappears();
        /// <summary>
        /// The predicate receives the disappearing agent and its reason and returns whether this
        /// disappearance counts.
        /// </summary>
        void OnAgentDisappears(Func<Agent, DisappearingReason, bool> predicate);
        /// <summary>
        /// Takes a tick count for trigger timing.
        /// </summary>
        void OnTick(int numberOfTicks);
        void OnTheFireLightEmittingRadiusChanged(int radius);
        /// <summary>
        /// The predicate receives the set of agents and returns whether the concluded ritual
        /// counts.
        /// </summary>
        void OnRitualConcluded(Predicate<ISet<Agent>> predicate);
        void OnSpiritualUpgradeUnlockable();
        void OnSpiritualUpgradeUnlockable(SpiritualUpgradeTreeType spiritualUpgradeTreeType);
        /// <summary>
        /// The predicate receives the new horn status and mode.
        /// </summary>
        void OnNightHornToggled(Func<NightHornStatus, NightHornMode, bool> predicate);
        void OnTimeOfDayChanged(TimeOfDay timeOfDay);
        /// <summary>
        /// Registers a disaster trigger with a lead time in days.
        /// </summary>
        void OnDisaster(DisasterType type, int daysInAdvance);
        void OnDisasterEnded(DisasterType type);
        /// <summary>
        /// Narrows to one numbered stage of a disaster type.
        /// </summary>
        void OnDisasterStage(DisasterType type, int stage);
        void OnCurrentActChanged(ActId actId);
        void OnCaravanArrivedAtOutpost();
        void OnCaravanArrivedAtOutpost(QuadrantId quadrantId);
        void OnBuildingPlaced(BuildingType buildingType);
        /// <summary>
        /// Narrows placement to the nth building of that type.
        /// </summary>
        void OnBuildingPlaced(BuildingType buildingType, int nthBuildingOfThisType);
        void OnInnerConflictOngoing(InnerConflictType innerConflictType);
        /// <summary>
        /// OnInnerConflictStep targets one numbered step, while OnAnyInnerConflictStep reacts to
        /// every step of the conflict type.
        /// </summary>
        void OnInnerConflictStep(InnerConflictType innerConflictType, int step);
        void OnAnyInnerConflictStep(InnerConflictType innerConflictType);
        void OnSectorExplored(QuadrantId quadrantId);
        void OnResourceClusterDiscovered(QuadrantId quadrantId);
    }
}
