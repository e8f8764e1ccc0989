/*
 * Contract for an agent's faction membership. It takes IFaction objects through Add and Remove,
 * exposes joined and left events typed by the two delegates, and answers queries keyed by
 * FactionType or FactionClusterType. TryGetFaction follows the out-parameter pattern and returns a
 * bool alongside the faction.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Factions;

namespace RALVALOR.Core.Models.Agents.Factions
{
  public delegate void FactionJoinedHandler(IFaction faction);

  public delegate void FactionLeftHandler(IFaction faction);

  public interface IAgentFactions
  {
    event FactionJoinedHandler OnFactionJoined;
    event FactionLeftHandler OnFactionLeft;
    bool IsInFaction(FactionType factionType);
    bool IsInAFactionOfSameCluster(FactionType factionType);
    void Add(IFaction faction);
    void Remove(IFaction faction);
    IEnumerable<FactionType> AllFactions { get; }
    bool TryGetFaction(FactionType factionType, out IFaction faction);
    FactionType GetHighestOpinionFactionOfCluster(FactionClusterType cluster);
    bool IsInConflictWith(FactionType factionType);
  }
}
