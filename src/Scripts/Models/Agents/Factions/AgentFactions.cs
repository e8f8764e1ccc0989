/*
 * Tracks which factions an agent belongs to, keyed by faction type, so an agent holds at most one
 * faction per type. Every Add raises a joined event and every Remove raises a left event. The
 * membership queries read that dictionary. GetHighestOpinionFactionOfCluster ignores membership
 * and ranks every faction type of a cluster by the owning agent's opinions.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Agents.Factions
{
    public class AgentFactions : IAgentFactions
    {
        private readonly Agent _agent;
        private readonly IDictionary<FactionType, IFaction> _factionsByType = new Dictionary<FactionType, IFaction>();

        public event FactionJoinedHandler OnFactionJoined;
        public event FactionLeftHandler OnFactionLeft;

        public AgentFactions( Agent agent)
        {
            _agent = agent;
        }
        
        public bool IsInFaction(FactionType factionType)
        {
            return _factionsByType.ContainsKey(factionType); 
        }

        public bool IsInAFactionOfSameCluster(FactionType factionType)
        {
            return _factionsByType.Values.Select(factions => factions.Cluster).Contains(factionType.ToCluster());
        }

        public void Add(IFaction faction)
        {
            // Dictionary.Add throws ArgumentException if a faction of the same type is already
            // present, and in that case no joined event fires.
            _factionsByType.Add(faction.Type, faction);
            OnFactionJoined?.Invoke(faction);
        }

        public void Remove(IFaction faction)
        {
            // Removing a type that isn't present leaves the dictionary unchanged, but the left
            // event still fires.
            _factionsByType.Remove(faction.Type);
            OnFactionLeft?.Invoke(faction);
        }
        
        public bool TryGetFaction(FactionType factionType, out IFaction faction)
        {
            return _factionsByType.TryGetValue(factionType, out faction);
        }

        public FactionType GetHighestOpinionFactionOfCluster(FactionClusterType cluster)
        {
            // OrderByDescending is a stable sort, so equal opinions keep the order Enums.GetValues
            // yields. FirstOrDefault returns the enum's default value when the cluster has no
            // faction types.
            return Enums.GetValues<FactionType>().Where(faction => faction.ToCluster() == cluster)
                .OrderByDescending(faction => _agent.Opinions.GetOpinion(faction))
                .FirstOrDefault();
        }

        /// <summary>
        /// True when any joined faction lists the given type among its conflicts.
        /// </summary>
        public bool IsInConflictWith(FactionType factionType) => _factionsByType.Values.Any(faction => faction.FactionsInConflict.Contains(factionType));
        public IEnumerable<FactionType> AllFactions => _factionsByType.Keys;

    }
}
