/*
 * Wraps another IMessageEnvironment and forwards every query to it unchanged, returning exactly
 * what the wrapped environment returns. Reading the agent list, PerkIsActive or AgentHasPerk also
 * raises the public IsBlue flag before forwarding. All other members leave the flag untouched. The
 * flag is only ever set to true and nothing here clears it, so it reports whether any of those
 * three were used at any point since this decorator was built. Tracking separate runs of queries
 * therefore needs a fresh decorator for each run.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.BuildingUpgrades;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.NightHorn;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.SpiritualUpgrades;

namespace RALVALOR.Core.Models.Messages
{
    public class MessageEnvironmentDecorator : IMessageEnvironment
    {
        /// <summary>
        /// Starts false; the private setter means outside code can only read it, and only the
        /// Agents getter, PerkIsActive and AgentHasPerk set it.
        /// </summary>
        public bool IsBlue { get; private set; }
        /// <summary>
        /// Not checked for null, so a null wrapped environment fails with NullReferenceException on
        /// the first forwarded call rather than here.
        /// </summary>
        private readonly IMessageEnvironment _underlyingEnvironment;

        public MessageEnvironmentDecorator(IMessageEnvironment underlyingEnvironment)
        {
            _underlyingEnvironment = underlyingEnvironment;
        }

        public int TimeInTicks => _underlyingEnvironment.TimeInTicks;
        public ActId CurrentAct => _underlyingEnvironment.CurrentAct;
        public bool HasGameProgressedPastAct(ActId actId, int ticks) => _underlyingEnvironment.HasGameProgressedPastAct(actId, ticks);
        public int Day => _underlyingEnvironment.Day;
        public int Hour => _underlyingEnvironment.Hour;
        public int Minute => _underlyingEnvironment.Minute;
        public int Sunlight => _underlyingEnvironment.Sunlight;
        public int FireRadius => _underlyingEnvironment.FireRadius;
        public int NumberOfAgents => _underlyingEnvironment.NumberOfAgents;
        public int AgentCapacity => _underlyingEnvironment.AgentCapacity;
        public float TribePanicLevel => _underlyingEnvironment.TribePanicLevel;
        public float TribeRiotLevel => _underlyingEnvironment.TribeRiotLevel;
        public NightHornStatus NightHornStatus => _underlyingEnvironment.NightHornStatus;
        public bool NightHornAutomationEnabled => _underlyingEnvironment.NightHornAutomationEnabled;
        public IEnumerable<Agent> Agents
        {
            get
            {
                // The flag is raised on reading the property, even if the caller never enumerates
                // the agents, and before forwarding, so it stays set if the wrapped call throws.
                IsBlue = true;
                return _underlyingEnvironment.Agents;
            }
        }
        public int AgentsInTheDark => _underlyingEnvironment.AgentsInTheDark;
        public int AgentsInShock => _underlyingEnvironment.AgentsInShock;
        public bool ShouldShowAdditionalGroupJoiningEvents => _underlyingEnvironment.ShouldShowAdditionalGroupJoiningEvents;
        public float GetAmountInStorage(ResourceType type, QuadrantId quadrantId)
        {
            return _underlyingEnvironment.GetAmountInStorage(type, quadrantId);
        }

        public bool PerkIsActive(PerkType perkType)
        {
            // Raised before forwarding, as in the Agents getter.
            IsBlue = true;
            return _underlyingEnvironment.PerkIsActive(perkType);
        }

        public bool AgentWithPerkExists(PerkType perkType)
        {
            // Although this also reads perk data, it forwards without raising IsBlue.
            return _underlyingEnvironment.AgentWithPerkExists(perkType);
        }

        public bool AgentHasPerk(int agentId, PerkType perkType)
        {
            // Raised for this per-agent perk check, unlike AgentWithPerkExists and PerkCount.
            IsBlue = true;
            return _underlyingEnvironment.AgentHasPerk(agentId, perkType);
        }

        public int PerkCount(PerkType perkType)
        {
            return _underlyingEnvironment.PerkCount(perkType);
        }

        public int GetNumberOfBuildings(params BuildingType[] onlyCount)
        {
            // The params array is passed through as is, so an empty call still means all buildings
            // in the wrapped environment.
            return _underlyingEnvironment.GetNumberOfBuildings(onlyCount);
        }

        public int GetNumberOfBuildingsExcept(params BuildingType[] doNotCount)
        {
            return _underlyingEnvironment.GetNumberOfBuildingsExcept(doNotCount);
        }

        /// <summary>
        /// The default of 0 is declared again here because C# takes optional-parameter defaults
        /// from the type the caller uses.
        /// </summary>
        public bool EventWasShown(EventId eventId, int minimumTimeInTicksSinceLastTimeShown = 0)
        {
            return _underlyingEnvironment.EventWasShown(eventId, minimumTimeInTicksSinceLastTimeShown);
        }

        public bool EventWasShown(EventId eventId, EventOption option, int minimumTimeInTicksSinceLastTimeShown = 0)
        {
            return _underlyingEnvironment.EventWasShown(eventId, option, minimumTimeInTicksSinceLastTimeShown);
        }

        public bool QuadrantHasResource(QuadrantId quadrantId, ResourceType resourceType)
        {
            return _underlyingEnvironment.QuadrantHasResource(quadrantId, resourceType);
        }

        public bool IsInnerConflictOngoing(InnerConflictType innerConflictType) => _underlyingEnvironment.IsInnerConflictOngoing(innerConflictType);

        public bool IsFactionActive(FactionType factionType) => _underlyingEnvironment.IsFactionActive(factionType);
        public bool RitualWasPerformed(int ticks, QuadrantId quadrantId) => _underlyingEnvironment.RitualWasPerformed(ticks, quadrantId);

        public int TribeStability => _underlyingEnvironment.TribeStability;
        public int TribeTolerance => _underlyingEnvironment.TribeTolerance;

        public int BuildingUpgradeCount => _underlyingEnvironment.BuildingUpgradeCount;
        public bool IsBuildingUpgradeUnlocked(BuildingUpgradeType buildingUpgradeType) => _underlyingEnvironment.IsBuildingUpgradeUnlocked(buildingUpgradeType);

        public bool AgentHasAttendedRitualWithMedicineType(Agent agent, MedicineType medicineType) => _underlyingEnvironment.AgentHasAttendedRitualWithMedicineType(agent, medicineType);

        public float GetFactionStrength(FactionType factionType) => _underlyingEnvironment.GetFactionStrength(factionType);

        public float GetTheoreticalFactionStrength(FactionType factionType) => _underlyingEnvironment.GetTheoreticalFactionStrength(factionType);
        public DisasterType? CurrentDisaster => _underlyingEnvironment.CurrentDisaster;

        public int? GetCurrentDisasterStageFor(DisasterType disasterType) => _underlyingEnvironment.GetCurrentDisasterStageFor(disasterType);

        public int GetUnlockedSpiritualUpgradesInTree(SpiritualUpgradeTreeType treeType) => _underlyingEnvironment.GetUnlockedSpiritualUpgradesInTree(treeType);
        public float TribeDiscontent => _underlyingEnvironment.TribeDiscontent;
    }
}
