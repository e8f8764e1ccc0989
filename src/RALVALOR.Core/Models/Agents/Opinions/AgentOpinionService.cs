/*
 * Declares the opinion model. A persistence service finds or creates opinion sets by int id, and
 * each set scores other agents by int id and factions by FactionType. Both category enums use
 * signed, ordered values, so comparing members follows their numbers: Zealot (2) > Member (1) >
 * Enemy (-2).
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Agents.Opinions
{
  public enum AgentOpinionCategory
  {
    Adversary = -1,
    Neutral = 0,
    Friend = 1
  }

  public delegate void OpinionsChangedHandler();

  public enum FactionOpinionCategory
  {
    Zealot = 2,
    Member = 1,
    Neutral = 0,
    Skeptic = -1,
    Enemy = -2
  }

  public interface IAgentOpinionService : IPersistenceService
  {
    IAgentOpinions FindOrCreate(int id);
  }

  public interface IAgentOpinions : ITickable
  {
    event OpinionsChangedHandler OnOpinionsChanged;
    void OpinionsChanged();
    int Id { get; }
    /// <summary>
    /// Each method pair is overloaded on an int agent id versus a FactionType. An int argument
    /// always binds to the agent overload, so a faction must be passed as the enum.
    /// </summary>
    void ChangeOpinion(int agentId, int change);
    void ChangeOpinion(FactionType id, int change);
    int GetOpinion(int agentId);
    int GetOpinion(FactionType id);
    bool Exists(int agentId);
    bool Exists(FactionType id);
    AgentOpinionCategory GetCategory(int agentId);
    FactionOpinionCategory GetCategory(FactionType id);
    IEnumerable<KeyValuePair<int, int>> Agents { get; }

    IEnumerable<Modification> GetModifications(ModificationsContext context);
  }
}
