/*
 * Owns every active perk and keeps a per-agent index of perk types alongside it. The Add overloads
 * create perks from their definitions and store them by id. They index each perk under every agent
 * id in its agent restrictions and then apply its modification; removal undoes these steps. Each
 * tick first drops perks that report themselves inactive, then ticks the rest. Save writes every
 * perk to the repository as a DTO, and Load rebuilds perks through the same Add path, so the
 * index, modifications and events are restored too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using Zenject;

namespace RALVALOR.Core.Models.Perks.Services
{
    public class PerkService : IPerkService, RALVALOR.Core.Time.ITickable, IInitializable, IPersistenceService
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(PerkService));
        public event PerksChangedHandler OnChanged;
        public event PerkStateChangedHandler OnStateChanged;
        public event AgentPerkAddedHandler OnAgentPerkAdded;
        public event AgentPerkRemovedHandler OnAgentPerkRemoved;

        private readonly IDictionary<int, Perk> _perks = new Dictionary<int, Perk>();
        /// <summary>
        /// Maps an agent id to the perk types it holds and is changed only through
        /// RegisterAgentPerk and UnregisterAgentPerk; it lets AgentHasPerk answer without scanning
        /// every perk. An agent's set can become empty, but its key stays.
        /// </summary>
        private readonly IDictionary<int, ISet<PerkType>> _agentPerks = new Dictionary<int, ISet<PerkType>>();
        private readonly IDictionary<PerkType, IPerkDefinition> _perkDefinitions;
        private readonly IPerkRepository _repository;
        private readonly Modifiers _modifiers;
        private readonly ITickService _tickService;

        [Inject]
        public PerkService(
            IPerkRepository repository,
            PerkDefinitions perkDefinitions,
            Modifiers modifiers,
            ITickService tickService
        )
        {
            // ToDictionary throws if two definitions share a Type, so each perk type maps to
            // exactly one definition.
            _perkDefinitions = perkDefinitions.Instances.ToDictionary(perk => perk.Type);
            PersonalityPerkDefinitions = perkDefinitions.Instances.OfType<IPersonalityPerkDefinition>().ToList();
            LowNeedPerkDefinitions = perkDefinitions.LowNeedPerkDefinitions.ToList();
            _repository = repository;
            _modifiers = modifiers;
            _tickService = tickService;
        }

        public void Initialize()
        {
            ValidatePerkTypes();
        }

        public void Add(PerkType type)
        {
            // A type without a definition is silently ignored, and NextId is not advanced. The
            // post-increment gives the perk the current value: with NextId at 5 the perk gets id 5
            // and NextId becomes 6.
            if (_perkDefinitions.TryGetValue(type, out IPerkDefinition foundDefinition))
            {
                Add(new Perk(_repository.NextId++, _modifiers, _tickService.Tick, _tickService.Tick.Round, foundDefinition));
            }
        }

        public void Add(PerkType type, params BuildingType[] assignedBuildingRestrictions)
        {
            // Works like the plain overload but limits the perk to the given building types; the
            // overloads below differ only in the kind of restriction passed.
            if (_perkDefinitions.TryGetValue(type, out IPerkDefinition foundDefinition))
            {
                Add(new Perk(_repository.NextId++, _modifiers, _tickService.Tick, _tickService.Tick.Round, foundDefinition, 
                    assignedBuildingRestrictions));
            }
        }
        
        public void Add(PerkType type, params FactionType[] factionRestrictions)
        {
            if (_perkDefinitions.TryGetValue(type, out IPerkDefinition foundDefinition))
            {
                Add(new Perk(_repository.NextId++, _modifiers, _tickService.Tick ,_tickService.Tick.Round, foundDefinition, 
                    factionRestrictions));
            }
        }

        /// <summary>
        /// Each listed id is registered in the agent index when the perk is saved; the perk
        /// handlers pass a single agent id here.
        /// </summary>
        public void Add(PerkType type, params int[] agentIdRestrictions)
        {
            if (_perkDefinitions.TryGetValue(type, out IPerkDefinition foundDefinition))
            {
                Add(new Perk(_repository.NextId++, _modifiers, _tickService.Tick, _tickService.Tick.Round, foundDefinition, 
                    agentIdRestrictions));
            }
        }

        public void Add(PerkType type, params PhilosophyType[]  philosophicalGroupRestrictions)
        {
            if (_perkDefinitions.TryGetValue(type, out IPerkDefinition foundDefinition))
            {
                Add(new Perk(_repository.NextId++, _modifiers, _tickService.Tick, _tickService.Tick.Round, foundDefinition, 
                    philosophicalGroupRestrictions));
            }
        }

        public void Add(PerkType type, params QuadrantId[] quadrantRestrictions)
        {
            if (_perkDefinitions.TryGetValue(type, out IPerkDefinition foundDefinition))
            {
                Add(new Perk(_repository.NextId++, _modifiers, _tickService.Tick, _tickService.Tick.Round, foundDefinition,
                    quadrantRestrictions));
            }
        }

        public void RemoveAll(PerkType type)
        {
            // ToArray snapshots the matches because Remove deletes from _perks, and changing a
            // dictionary while enumerating its values throws.
            foreach (Perk perk in _perks.Values.Where(perk => perk.Definition.Type == type).ToArray())
            {
                Remove(perk);
            }
        }

        public void RemoveFromAgent(int agentId, PerkType type)
        {
            foreach (Perk perk in _perks.Values.Where(perk =>
                             perk.Definition.Type == type && perk.AgentIdRestrictions.Contains(agentId)).ToArray())
            {
                // The agent leaves the shared perk first, and the perk itself goes only when no
                // agent is left; for a perk restricted to agents 3 and 7, removing 3 keeps it
                // active for 7. Because the list is empty by then, Remove unregisters nobody a
                // second time.
                perk.AgentIdRestrictions.Remove(agentId);
                UnregisterAgentPerk(agentId, type);
                if (perk.AgentIdRestrictions.Count == 0)
                {
                    Remove(perk);
                }
            }
        }

        private void Add(Perk perk)
        {
            // The events raised in Save run before ApplyModification, so change listeners see the
            // perk before its modification takes effect.
            Save(perk);
            perk.ApplyModification();
        }

        public IPerk FindById(int id)
        {
            // Throws KeyNotFoundException for an unknown id.
            return _perks[id];
        }

        public IEnumerable<IPerk> FindAllByType(PerkType type)
        {
            return _perks.Values.Where(perk => perk.Definition.Type == type);
        }
        

        public IList<IPersonalityPerkDefinition> PersonalityPerkDefinitions { get; }
        public IList<ILowNeedPerkDefinition> LowNeedPerkDefinitions { get; }
        
        public Optional<IPerk> FindFirst(PerkType type)
        {
            return Optional.Of(FindAll(type).FirstOrDefault());
        }
        
        public IEnumerable<IPerk> FindAll(PerkType type)
        {
            return _perks.Values.Where(p => p.Definition.Type == type);
        }

        public IEnumerable<int> FindAllAgentsWithPerk(PerkType type)
        {
            // Lazy; the set is checked, not only the key, so an agent whose set once held the type
            // but no longer does is excluded.
            return _agentPerks.Where(pair => pair.Value.Contains(type)).Select(pair => pair.Key);
        }

        public IEnumerable<IPerk> FindAllForBuilding(BuildingType buildingType)
        {
            return Perks.Where(perk => 
                perk.AssignedBuildingRestrictions.Count > 0 && perk.AssignedBuildingRestrictions.Contains(buildingType));
        }

        public IEnumerable<IPerk> FindAllForTribe()
        {
            return FindAllWithoutRestriction().Where(perk => !perk.Definition.Type.IsForAct());
        }

        public IEnumerable<IPerk> FindAllForActs()
        {
            return FindAllWithoutRestriction().Where(perk => perk.Definition.Type.IsForAct());
        }

        private IEnumerable<IPerk> FindAllWithoutRestriction()
        {
            foreach (IPerk perk in Perks)
            {
                // Only agent, philosophical group and building restrictions are checked; a perk
                // limited only by quadrant or faction counts as unrestricted here.
                if (perk.AgentIdRestrictions.Count <= 0 
                    && perk.PhilosophicalGroupRestrictions.Count <= 0
                    && perk.AssignedBuildingRestrictions.Count <= 0)
                {
                    yield return perk;
                }
            }
        }
        
        public IEnumerable<IPerk> FindAllByAgentId(int agentId)
        {
            foreach (IPerk perk in Perks)
            {
                if (perk.AgentIdRestrictions.Contains(agentId))
                {
                    yield return perk;
                }
            }
        }

        /// <summary>
        /// Reads the agent index, so only perks with agent restrictions count; an agent with no
        /// entry yields false.
        /// </summary>
        public bool AgentHasPerk(int agentId, PerkType type)
        {
            return _agentPerks.TryGetValue(agentId, out ISet<PerkType> perks) && perks.Contains(type);
        }

        public IEnumerable<IPerk> FindAll(PhilosophyType type)
        {
            foreach (IPerk perk in Perks)
            {
                if (perk.PhilosophicalGroupRestrictions.Contains(type))
                {
                    yield return perk;
                }
            }
        }

        public IPerkDefinition FindDefinitionByType(PerkType type)
        {
            if (_perkDefinitions.TryGetValue(type, out IPerkDefinition foundDefinition))
            {
                return foundDefinition;
            }
            
            // Unlike the Add overloads, an unknown type is an error here.
            throw new ArgumentException();
        }

        public bool IsActive(PerkType type)
        {
            return _perks.Values.Any(perk => perk.Definition.Type == type);
        }

        public int Count(PerkType type)
        {
            return _perks.Values.Count(perk => perk.Definition.Type == type);
        }

        public IEnumerable<IPerk> Perks => _perks.Values;

        public void Tick(Tick tick)
        {
            // Expired perks are removed before the loop, so a perk found inactive is not ticked
            // again, and _perks is not changed while being enumerated.
            RemoveNoLongerActivePerks();
            foreach (Perk perk in _perks.Values)
            {
                perk.Tick(tick);
            }
        }

        /// <summary>
        /// Only logs a warning for each enum value without a definition; Add ignores such types,
        /// and FindDefinitionByType throws for them.
        /// </summary>
        private void ValidatePerkTypes()
        {
            foreach (var perkType in Enums.GetValues<PerkType>())
            {
                if (!_perkDefinitions.ContainsKey(perkType))
                {
                    Logger.LogWarning(
                        $"Perk {perkType} does not exist yet. Please create the corresponding {nameof(IPerkDefinition)} class");
                }
            }
        }

        private void RemoveNoLongerActivePerks()
        {
            // Created only when a perk has expired, so ticks with nothing to remove allocate
            // nothing; removal waits until enumeration ends because Remove changes _perks.
            ICollection<Perk> perksToRemove = null;
            foreach (Perk perk in _perks.Values)
            {
                if (!perk.IsActive)
                {
                    if (perksToRemove is null)
                    {
                        perksToRemove = new System.Collections.ObjectModel.Collection<Perk> { perk };
                    }
                    else
                    {
                        perksToRemove.Add(perk);
                    }
                }
            }

            if (perksToRemove is not null)
            {
                foreach (Perk perk in perksToRemove)
                {
                    Remove(perk);
                }
            }
        }

        private void Save(Perk perk)
        {
            _perks[perk.Id] = perk;
            foreach (var agentId in perk.AgentIdRestrictions)
            {
                RegisterAgentPerk(agentId, perk.Definition.Type);
            }
            OnChanged?.Invoke();
            OnStateChanged?.Invoke(perk.Definition.Type, true);
        }

        private void Remove(Perk perk)
        {
            perk.RemoveModification();
            _perks.Remove(perk.Id);
            foreach (var agentId in perk.AgentIdRestrictions)
            {
                UnregisterAgentPerk(agentId, perk.Definition.Type);
            }
            OnChanged?.Invoke();
            // The off state is reported only once no perk of this type remains, while Save reports
            // on for every added perk.
            if (!IsActive(perk.Definition.Type))
            {
                OnStateChanged?.Invoke(perk.Definition.Type, false);
            }
        }

        private void RegisterAgentPerk(int agentId, PerkType perkType)
        {
            if (!_agentPerks.ContainsKey(agentId))
            {
                _agentPerks.Add(agentId, new HashSet<PerkType>());
            }

            _agentPerks[agentId].Add(perkType);
            OnAgentPerkAdded?.Invoke(agentId, perkType);
        }

        private void UnregisterAgentPerk(int agentId, PerkType perkType)
        {
            // Indexes the agent directly, so it expects RegisterAgentPerk to have run for this
            // agent; an unknown agent throws KeyNotFoundException.
            _agentPerks[agentId].Remove(perkType);
            OnAgentPerkRemoved?.Invoke(agentId, perkType);
        }
        


        public void Save()
        {
            // Clearing first keeps perks removed since the last save out of the repository.
            _repository.RemoveAll();
            foreach (Perk perk in _perks.Values)
            {
                _repository.Save(perk.ToDto());
            }
        }

        public void Load()
        {
            _repository.FindAll().ForEach(dto =>
            {
                // Ids come from the DTOs rather than NextId, so saved ids are kept; a DTO whose
                // type has no definition makes the indexer throw.
                var perk = new Perk(
                    dto.Id,
                    _modifiers,
                    () => _tickService.Tick.Round,
                    dto.ActivatedAtTick,
                    _perkDefinitions[dto.Type],
                    dto.AgentIdRestrictions,
                    dto.PhilosophicalGroupsRestrictions.ToArray(),
                    dto.AssignedBuildingRestrictions.ToArray(),
                    dto.QuadrantIdRestrictions.ToArray(),
                    dto.FactionRestrictions.ToArray()
                );
                // Going through Add rebuilds the agent index, reapplies the modification and fires
                // the change events for each loaded perk.
                Add(perk);
            });
        }
    }
}
