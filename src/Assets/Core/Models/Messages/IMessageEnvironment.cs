/*
 * Read-only view of game state that event and message conditions query. It exposes time and act
 * progress, daylight and fire radius, agent counts and tribe levels, night horn state, storage and
 * perks, buildings, event history, factions, inner conflicts, rituals, upgrades and disasters.
 * Every member is a getter or a query, so checks made through it have no means to change the game.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.NightHorn;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;

namespace RALVALOR.Core.Models.Messages
{
    public interface IMessageEnvironment
    {
        int TimeInTicks { get; }
        ActId CurrentAct { get; }
        /// <summary>
        /// Takes an act and a tick count, letting conditions require time spent beyond an act and
        /// not merely reaching it.
        /// </summary>
        bool HasGameProgressedPastAct(ActId actId, int ticks);
        int Day { get; }
        int Hour { get; }
        int Minute { get; }
        int Sunlight { get; }
        int FireRadius { get; }
        int NumberOfAgents { get; }
        int AgentCapacity { get; }
        float TribePanicLevel { get; }
        float TribeRiotLevel { get; }
        NightHornStatus NightHornStatus { get; }
        bool NightHornAutomationEnabled { get; }
        /// <summary>
        /// The quadrant defaults to Center, so omitting it queries the central storage.
        /// </summary>
        float GetAmountInStorage(ResourceType type, QuadrantId quadrantId = QuadrantId.Center);
        IEnumerable<Agent> Agents { get; }
        int AgentsInTheDark { get; }
        int AgentsInShock { get; }
        bool PerkIsActive(PerkType perkType);
        bool AgentWithPerkExists(PerkType perkType);
        bool AgentHasPerk(int agentId, PerkType perkType);
        int PerkCount(PerkType perkType);
        /// <summary>
        /// Whitelist and blacklist forms of the building count; with no arguments params passes an
        /// empty array, not null.
        /// </summary>
        int GetNumberOfBuildings(params BuildingType[] onlyCount);
        int GetNumberOfBuildingsExcept(params BuildingType[] doNotCount);
        /// <summary>
        /// These two overloads mirror IEventService.WasShown, so definitions can check event
        /// history without the event service.
        /// </summary>
        bool EventWasShown(EventId eventId, int minimumTimeInTicksSinceLastTimeShown = 0);
        bool EventWasShown(EventId eventId, EventOption option, int minimumTimeInTicksSinceLastTimeShown = 0);
        bool QuadrantHasResource(QuadrantId quadrantId, ResourceType resourceType);
        bool IsInnerConflictOngoing(InnerConflictType innerConflictType);
        bool ShouldShowAdditionalGroupJoiningEvents { get; }
        bool IsFactionActive(FactionType factionType);
        /// <summary>
        /// Checks for a ritual in a given quadrant within a tick window.
        /// </summary>
        bool RitualWasPerformed(int ticks, QuadrantId quadrantId);
        int TribeStability { get; }
        int TribeTolerance { get; }
        int BuildingUpgradeCount { get; }
        bool IsBuildingUpgradeUnlocked(BuildingUpgradeType buildingUpgradeType);
        bool AgentHasAttendedRitualWithMedicineType(Agent agent, MedicineType medicineType);
        /// <summary>
        /// Faction strength comes both as a current value and as a separate theoretical value.
        /// </summary>
        float GetFactionStrength(FactionType factionType);
        float GetTheoreticalFactionStrength(FactionType factionType);
        /// <summary>
        /// The disaster and its stage are nullable, so conditions must handle the case where no
        /// value is present.
        /// </summary>
        DisasterType? CurrentDisaster { get; }
        int? GetCurrentDisasterStageFor(DisasterType disasterType);
        int GetUnlockedSpiritualUpgradesInTree(SpiritualUpgradeTreeType treeType);
        float TribeDiscontent { get; }
    }
}
