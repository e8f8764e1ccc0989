/*
 * Declares the agent contracts: callback delegate types and four interfaces for building agents,
 * tracking and removing them, counting agents by state, and picking one as selected. The service,
 * stats and selection interfaces expose their changes as events typed by delegates declared in
 * this namespace, so each handler's signature is fixed by the matching delegate. Several delegates
 * carry only an int count, and some carry nothing at all.
 */
using System;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Agents
{
  public delegate void AgentBecameInsaneHandler(Agent agent);

  public delegate void AgentDisappearedHandler(Agent agent, DisappearingReason reason);

  public delegate void AgentReappearedHandler(Agent agent, ReappearingReason reason);

  /// <summary>
  /// The argument is an Optional&lt;Agent&gt; rather than an Agent, so a subscriber has to handle a
  /// notification that holds no agent.
  /// </summary>
  public delegate void AgentSelectedHandler(Optional<Agent> agent);

  public delegate void AgentSpawnedHandler(Agent agent);

  public delegate void AgentsBeingSickChangedHandler(int value);

  public delegate void AgentsInDangerChangedHandler(int value);

  public delegate void AgentsInShockChangedHandler(int value);

  public delegate void AgentsInWaterChangedHandler(int value);

  public delegate void AssignedBuildingChangedHandler();

  public delegate void BehaviourFailedHandler(BehaviourTree.BehaviourType behaviourType);

  public delegate void BehaviourTypeChangedHandler();

  public delegate void EmploymentCountChangedHandler();

  public interface IAgentFactory
  {
    /// <summary>
    /// Both factory overloads and the position overload of SpawnAgent default the quadrant to
    /// Center. C# compiles a default argument into each call site, so a changed default only
    /// reaches callers that are recompiled.
    /// </summary>
    Agent NewAgent(int id, Position position, Quadrants.QuadrantId quadrantId = Quadrants.QuadrantId.Center);

    Agent NewAgent(AgentDto dto);
  }

  public interface IAgentService
  {
    event AgentSpawnedHandler OnAgentSpawned;

    event AgentDisappearedHandler OnAgentDisappeared;

    event AgentReappearedHandler OnAgentReappeared;

    event AgentBecameInsaneHandler OnAgentBecameInsane;

    UniRx.IReactiveCollection<Agent> AliveAgents { get; }

    UniRx.IReactiveCollection<Agent> ActiveAgents { get; }

    /// <summary>
    /// Unlike the IReactiveCollection properties around it, this is a plain IList, and the
    /// interface gives no change notifications of its own.
    /// </summary>
    System.Collections.Generic.IList<Agent> ActiveAgentsSnapshot { get; }

    UniRx.IReactiveCollection<Agent> DisappearedAgents { get; }

    UniRx.IReactiveCollection<Agent> AgentsOnJourney { get; }

    UniRx.IReactiveCollection<Agent> InsaneAgents { get; }

    System.Collections.Generic.IEnumerable<Agent> SafeAgentsToDisappear { get; }

    Agent SpawnAgent(Position position, Quadrants.QuadrantId quadrantId = Quadrants.QuadrantId.Center);

    /// <summary>
    /// This overload takes an already constructed Agent and returns nothing, whereas the position
    /// overload returns an Agent.
    /// </summary>
    void SpawnAgent(Agent agent);

    void AddDisappearedAgent(Agent agent);

    void LetAgentWithNegativeNeedsDisappear(DisappearingReason reason);

    void LetRandomAgentDisappear(DisappearingReason reason);

    void ForEach(System.Action<Agent> action, bool includeInsane);

    /// <summary>
    /// FindById wraps its result in an Optional, while Exists answers the same int-id question as a
    /// bool, so callers that only test presence have nothing to unwrap.
    /// </summary>
    Optional<Agent> FindById(int id);

    bool Exists(int id);

    System.Collections.Generic.IEnumerable<Agent> FindAllByPosition(Position position);

    void Commit();

    int AgentsInQuadrant(Quadrants.QuadrantId quadrantId);
  }

  public interface IAgentStatsService : Time.ITickable
  {
    event AgentsInDangerChangedHandler OnAgentsInDangerChanged;

    event InsaneAgentsCountChangedHandler OnInsaneAgentsCountChanged;

    int AgentsInDanger { get; }

    event AgentsInShockChangedHandler OnAgentsInShockChanged;

    int AgentsInShock { get; }

    event AgentsInWaterChangedHandler OnAgentsInWaterChanged;

    int AgentsInWater { get; }

    event AgentsInShockChangedHandler OnAgentsBeingSickChanged;

    int AgentsBeingSick { get; }

    event EmploymentCountChangedHandler OnEmploymentCountChanged;
    int GlobalUnemployedAgentsCount { get; }

    int GetUnemployedAgentsInQuadrantCount(Quadrants.QuadrantId quadrantId);
    int InsaneAgentsCount { get; }
  }

  public interface ISelectedAgentService
  {
    event AgentSelectedHandler OnAgentSelected;

    Optional<Agent> SelectedAgent { get; }

    void ClearSelection();

    void SelectNext();

    void SelectPrevious();

    UnityEngine.KeyCode SelectNextHotKey { get; }

    UnityEngine.KeyCode SelectPreviousHotKey { get; }
  }

  public delegate void InsaneAgentsCountChangedHandler(int value);

  public delegate void InteractionAttemptedHandler();

  public delegate void InteractionPerformedHandler(AgentBehaviour.Interactions.AgentInteraction interaction);

  public delegate void MedicineConsumedHandler(Models.ResourceStorages.ResourceType resourceType, float amount);

  public delegate void NameChangedHandler(string name);

  public delegate void NewTargetAgentHandler(int agentId);

  public delegate void ReturnedFromJourneyHandler();

  public delegate void SentOnJourneyHandler();
}
