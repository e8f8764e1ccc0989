/*
 * The set of game changes an event option can make when selected. It covers perks, storage, agents
 * and their spawning, tolerance and stability, needs, spiritual upgrades, buildings and crops,
 * factions and fear, inner conflict scores, agent traits, and scheduling of further events. Most
 * operations come as increase and decrease pairs taking positive int amounts, or as overloads that
 * narrow the scope. Option select methods of event definitions receive this interface as their
 * only way to act.
 */
using System.Collections.Generic;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.SpiritualUpgrades;

namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    public interface IEventEffects
    {
        /// <summary>
        /// The AddPerk overloads choose the perk's scope by argument: none, a building type,
        /// specific agents, a quadrant or factions.
        /// </summary>
        void AddPerk(PerkType type);
        void AddPerk(PerkType type, BuildingType assignedBuilding);
        /// <summary>
        /// With params, a call with only the perk type binds to the parameterless overload above,
        /// because the unexpanded form is preferred over an empty expansion.
        /// </summary>
        void AddPerk(PerkType type, params Agent[] agents);
        void AddPerk(PerkType type, QuadrantId quadrantId);
        void AddPerk(PerkType type, params FactionType[] factionTypes);
        void RemoveAllPerks(PerkType type);
        void RemoveAgentPerk(PerkType type, Agent agent);
        /// <summary>
        /// Storage changes take whole-number amounts, while IMessageEnvironment.GetAmountInStorage
        /// reads storage back as a float.
        /// </summary>
        void AddAmountToStorage(ResourceType type, int amount);
        void RemoveAmountFromStorage(ResourceType type, int amount);
        void SpawnAgents(int count, int distanceFromTheFire);
        /// <summary>
        /// Needs and faction opinions are given as per-key ints; fear is optional and falls back to
        /// -1 when omitted.
        /// </summary>
        void SpawnAgentsWithParameters(int count, int distanceFromTheFire, IDictionary<NeedType, int> needs, IDictionary<FactionType, int> factionOpinions, int fear = -1);
        void LetAgentDisappear(Agent agent, DisappearingReason reason = DisappearingReason.Default);
        /// <summary>
        /// Tolerance and stability come as separate increase and decrease methods, so callers pass
        /// the magnitude rather than a signed change.
        /// </summary>
        void IncreaseTolerance(int amount);
        void DecreaseTolerance(int amount);
        void IncreaseStability(int amount);
        void DecreaseStability(int amount);
        /// <summary>
        /// Need changes can target all agents, all agents in one faction, or the workers of one
        /// building type.
        /// </summary>
        void IncreaseNeedOfAllAgents(NeedType needType, int change);
        void DecreaseNeedOfAllAgents(NeedType needType, int change);
        void IncreaseNeedOfAllAgentsInFaction(NeedType needType, FactionType factionType, int change);
        void DecreaseNeedOfAllAgentsInFaction(NeedType needType, FactionType factionType, int change);
        void IncreaseNeedOfBuildingWorkers(NeedType needType, BuildingType assignedBuilding, int change);
        void IncrementSpiritualUpgradeProgress(SpiritualUpgradeTreeType treeType, int amount);
        void DecrementSpiritualUpgradeProgress(SpiritualUpgradeTreeType treeType, int amount);
        /// <summary>
        /// buildingsToExclude is params, so calling with only a count passes an empty array, not
        /// null.
        /// </summary>
        void DestroyRandomBuildings(int count, params BuildingType[] buildingsToExclude);
        void DestroyRandomBuildingsOfType(int count, BuildingType buildingType);
        void DestroyAllBuildingsOfType(BuildingType buildingType);
        void DestroyAllCrops();
        /// <summary>
        /// Opinion and fear changes here take a signed change instead of increase and decrease
        /// pairs.
        /// </summary>
        void ChangeFactionOpinion(Agent agent, FactionType id, int change);
        void ChangeAgentFear(Agent agent, int change);
        void ChangeAllAgentsFear(int change);
        void ChangeFactionFear(FactionType factionType, int change);
        void AddInnerConflictScore(InnerConflictType innerConflictType, FactionType factionType, int score);
        void AddFreeSpiritualUpgrades(SpiritualUpgradeTreeType treeType, int amount);
        void DisableSpiritualTree(SpiritualUpgradeTreeType treeType);
        void DisableFaction(FactionType factionType);
        void ActivateFaction(FactionType factionType);
        void SetAgentTrait(Agent agent, BasicTraitType traitType, int value);
        /// <summary>
        /// Scheduling delays are in ticks; the chance variants add a float chance, and the
        /// dictionary form pairs each event id with its own chance and defaults the delay to 0.
        /// </summary>
        void ScheduleEvent(EventId eventId, int ticksToShow);
        void ScheduleEventWithChance(EventId eventId, int ticksToShow, float chance);
        void ScheduleEventsWithChance(IDictionary<EventId, float> events, int ticksToShow = 0);
        void ConvertAgentsWithWeirdPerkToInsanePerk();
        void DestroyAllOutpostQuadrants();
    }
}
