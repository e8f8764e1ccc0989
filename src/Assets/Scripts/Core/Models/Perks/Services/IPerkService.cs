/*
 * A tickable registry of perks. Perks are added by type, either with no restriction or restricted
 * to one kind of target per overload, and are removed by type or from a single agent. Lookups go
 * by id, type, agent, philosophy or building, and the service also exposes the personality and
 * low-need definitions. Events report general changes, a type's active state, and per-agent
 * additions and removals.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Perks.Services
{
    public delegate void PerksChangedHandler();
    public delegate void PerkStateChangedHandler(PerkType perkType, bool active);

    public interface IPerkService : ITickable
    {
        event PerksChangedHandler OnChanged;
        event PerkStateChangedHandler OnStateChanged;
        event AgentPerkAddedHandler OnAgentPerkAdded;
        event AgentPerkRemovedHandler OnAgentPerkRemoved;
        void Add(PerkType type);
        /// <summary>
        /// Each params overload takes one kind of restriction only. A call that passes only a type
        /// binds to Add(PerkType), because C# prefers a method that needs no params expansion.
        /// </summary>
        void Add(PerkType type, params int[] agentIdRestrictions);
        void Add(PerkType type, params QuadrantId[] quadrantRestrictions);
        void Add(PerkType type, params PhilosophyType[] philosophicalGroupRestrictions);
        void Add(PerkType type, params BuildingType[] assignedBuildingRestrictions);
        void Add(PerkType type, params FactionType[] factionRestrictions);
        
        void RemoveAll(PerkType type);
        void RemoveFromAgent(int agentId, PerkType type);

        IPerk FindById(int id);
        IEnumerable<IPerk> FindAllByType(PerkType type);
        IEnumerable<IPerk> FindAllByAgentId(int agentId);
        bool AgentHasPerk(int agentId, PerkType type);

        IEnumerable<IPerk> FindAll(PhilosophyType type);
        IEnumerable<IPerk> Perks { get; }

        IList<IPersonalityPerkDefinition> PersonalityPerkDefinitions { get; }
        IList<ILowNeedPerkDefinition> LowNeedPerkDefinitions { get; }
        IPerkDefinition FindDefinitionByType(PerkType type);

        // Only for UI details
        IEnumerable<IPerk> FindAllForTribe();

        bool IsActive(PerkType type);
        int Count(PerkType type);
        Optional<IPerk> FindFirst(PerkType type);
        IEnumerable<IPerk> FindAll(PerkType type);
        IEnumerable<int> FindAllAgentsWithPerk(PerkType type);
        IEnumerable<IPerk> FindAllForBuilding(BuildingType buildingType);
    }
}
