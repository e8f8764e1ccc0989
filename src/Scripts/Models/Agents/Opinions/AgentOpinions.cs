/*
 * Stores one agent's opinions of other agents (by id) and of faction types, each kept between -50
 * and 50, together with the DTO that persists them. Faction opinions have two layers: a stored
 * base that ChangeOpinion changes, and a per-faction offset that every Tick recomputes from the
 * modifiers. GetOpinion adds the two layers and clamps the sum, so offsets never alter the stored
 * values and are never saved. Categories are derived from these clamped values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Balancings.Agents.Opinions;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Serialization.Types;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.Agents.Opinions
{
    public class AgentOpinions : IAgentOpinions
    {
        private readonly AgentOpinionsModifiers _modifiers;
        private readonly IDictionary<int, int> _agents;
        private readonly IDictionary<FactionType, int> _factionOpinions;
        private readonly IDictionary<FactionType, int> _factionOpinionsOffsets;

        public event OpinionsChangedHandler OnOpinionsChanged;

        /// <summary>
        /// The given dictionaries are stored as references, so ChangeOpinion mutates the caller's
        /// dictionaries. Every FactionType starts with an offset of 0, so GetOpinion(FactionType)
        /// returns the bare base until the first Tick.
        /// </summary>
        public AgentOpinions(AgentOpinionsModifiers modifiers, int id, IDictionary<int, int> agents, IDictionary<FactionType, int> factionOpinions)
        {
            Id = id;
            _modifiers = modifiers;
            _agents = agents;
            _factionOpinions = factionOpinions;
            _factionOpinionsOffsets = Enums.GetValues<FactionType>().ToDictionary(key => key, _ => 0);
        }

        public AgentOpinions(AgentOpinionsModifiers modifiers, int id) : this(modifiers, id, new Dictionary<int, int>(), new Dictionary<FactionType, int>())
        {
            
        }
        
        /// <summary>
        /// ChangeOpinion does not raise OnOpinionsChanged, so code that changes opinions has to
        /// call this to notify listeners.
        /// </summary>
        public void OpinionsChanged()
        {
            OnOpinionsChanged?.Invoke();
        }

        public int Id { get; }

        public AgentOpinionsDto ToDto()
        {
            // Passes the live dictionaries; the DTO constructor copies them into lists.
            return new AgentOpinionsDto(Id, _agents, _factionOpinions);
        }

        public void ChangeOpinion(int agentId, int change)
        {
            // An agent may not hold an opinion of itself. An unknown agent id starts from 0.
            if (Id == agentId)
            {
                throw new ArgumentException("Agent can not change the opinion of himself");
            }
            if (!_agents.TryGetValue(agentId, out var opinion))
            {
                opinion = 0;
            }

            // For example, 45 with a change of +10 stores 50, and 0 with -60 stores -50. The entry
            // is written even for a change of 0, which makes Exists return true afterwards.
            _agents[agentId] = Mathf.Clamp(opinion + change, -50, 50);
        }
        
        public void ChangeOpinion(FactionType id, int change)
        {
            if (!_factionOpinions.TryGetValue(id, out var opinion))
            {
                opinion = 0;
            }

            // Only the stored base is clamped here; the tick offset is added when the value is
            // read.
            _factionOpinions[id] = Mathf.Clamp(opinion + change, -50, 50);
        }
        
        public int GetOpinion(int agentId)
        {
            return _agents.TryGetValue(agentId, out var opinion) ? opinion : 0;
        }

        public bool Exists(int agentId)
        {
            return _agents.ContainsKey(agentId);
        }

        public bool Exists(FactionType id)
        {
            return _factionOpinions.ContainsKey(id);
        }

        [Pure]
        public int GetOpinion(FactionType id)
        {
            var baseOpinion = _factionOpinions.TryGetValue(id, out var opinion) ? opinion : 0;
            // The lookup always finds a key because every FactionType received an offset at
            // construction. For example, a base of 40 with an offset of 15 reads as 50, while the
            // stored base stays 40.
            var offset = _factionOpinionsOffsets[id];
            return Mathf.Clamp(baseOpinion + offset, -50, 50);
        }

        [Pure]
        public AgentOpinionCategory GetCategory(int agentId)
        {
            // Agent opinions are clamped on write, so the value passed on is already within -50 to
            // 50.
            return GetOpinion(agentId).ToAgentOpinionCategory();
        }
        
        [Pure]
        public FactionOpinionCategory GetCategory(FactionType id)
        {
            return GetOpinion(id).ToFactionOpinionCategory();
        }

        /// <summary>
        /// Exposes the live dictionary rather than a copy.
        /// </summary>
        public IEnumerable<KeyValuePair<int, int>> Agents => _agents;
        
        public void Tick(Tick tick)
        {
            UpdateOffsets();
        }

        public IEnumerable<Modification> GetModifications(ModificationsContext context)
        {
            // Returns the all-groups offset modifications that match the given context.
            return _modifiers.AllGroups.OffsetModifications.FindAllMatching(context);
        }

        private void UpdateOffsets()
        {
            Enums.GetValues<FactionType>()
                .ForEach(factionType =>
                {
                    if (_factionOpinionsOffsets.ContainsKey(factionType))
                    {
                        // The offset is recomputed from scratch on each tick rather than added up
                        // over time, so it always follows the current modifiers. For example, a
                        // faction offset of 5 and an all-groups offset of -2 give 3.
                        _factionOpinionsOffsets[factionType] = _modifiers.GetModifiersForFaction(factionType).Offset 
                                                               + _modifiers.AllGroups.Offset;
                    }
                });
        }
    }
    
    /// <summary>
    /// The dictionaries are stored as lists of tuples because Unity's serializer does not handle
    /// dictionaries. The parameterless constructor leaves the fields for the serializer to fill.
    /// </summary>
    [Serializable]
    public class AgentOpinionsDto : IDto<int>
    {

        [SerializeField]
        private int id;
        [SerializeField]
        private List<AgentIdOpinionTuple> agents;
        [SerializeField]
        private List<FactionTypeOpinionTuple> factionOpinions;
        

        public AgentOpinionsDto()
        {
            
        }
        
        public AgentOpinionsDto(int id, IDictionary<int, int> agents, IDictionary<FactionType, int> factionOpinions)
        {
            this.id = id;
            this.agents = agents.Select(pair => new AgentIdOpinionTuple(pair.Key, pair.Value)).ToList();
            this.factionOpinions = factionOpinions.Select(pair => new FactionTypeOpinionTuple(pair.Key, pair.Value)).ToList();
        }

        public int Id => id;

        public AgentOpinions ToModel(AgentOpinionsModifiers modifiers)
        {
            return new AgentOpinions(modifiers, Id, Agents, FactionOpinions);
        }

        /// <summary>
        /// Builds a new dictionary on every read. ToDictionary throws if the list holds the same
        /// key twice.
        /// </summary>
        public IDictionary<int, int> Agents => agents.ToDictionary(tuple => tuple.AgentId, tuple => tuple.Opinion);
        
        public IDictionary<FactionType, int> FactionOpinions => factionOpinions.ToDictionary(tuple => tuple.FactionType, tuple => tuple.Opinion);
    }
}
