/*
 * Owns a pair of philosophy axes for each unlocked quadrant, keyed by quadrant, and drives them
 * each tick. Initialize builds pairs for quadrants already unlocked and waits for the rest to
 * unlock. Building an axis creates both philosophies and registers their definition modifiers
 * once. Tick picks the dominant axis per quadrant before ticking it, and the selection members
 * step through quadrants in dictionary order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Philosophies.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tribe.Tolerance;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using Zenject;
using UniRx;

namespace RALVALOR.Core.Models.Philosophies
{
  public class PhilosophyService : IPhilosophyService, Time.ITickable, IInitializable
  {
    private readonly IList<IPhilosophyDefinition> _definitions;
    private readonly Balancing _balancing;
    private readonly Modifiers _modifiers;
    private readonly IPhilosophicalFactionService _philosophicalFactionService;
    private readonly IToleranceService _toleranceService;
    private readonly IAgentService _agentService;
    private readonly IQuadrantService _quadrantService;

    /// <summary>
    /// An index into Axes.Keys, not a quadrant id; the select methods keep it within
    /// 0..Axes.Count-1.
    /// </summary>
    private int _selectedQuadrantIndex;

    public IDictionary<QuadrantId, Tuple<IPhilosophyAxis, IPhilosophyAxis>> Axes { get; } =
      new Dictionary<QuadrantId, Tuple<IPhilosophyAxis, IPhilosophyAxis>>();

    [Inject]
    public PhilosophyService(
      IList<IPhilosophyDefinition> definitions, Balancing balancing, Modifiers modifiers, IAgentService agentService,
      IQuadrantService quadrantService, IPhilosophicalFactionService philosophicalFactionService,
      IToleranceService toleranceService)
    {
      _definitions = definitions;
      _balancing = balancing;
      _modifiers = modifiers;
      _agentService = agentService;
      _quadrantService = quadrantService;
      _philosophicalFactionService = philosophicalFactionService;
      _toleranceService = toleranceService;
    }

    public void Initialize()
    {
      _quadrantService.Quadrants.ForEach(q =>
      {
        if (q.Status == QuadrantStatus.Unlocked)
        {
          CreateAxes(q.Id);
        }
        else
        {
          q.OnChangedAsObservable().Subscribe(quadrant =>
          {
            // The ContainsKey check keeps repeated change notifications after unlocking from
            // calling Axes.Add again, which would throw on the duplicate key.
            if (quadrant.Status == QuadrantStatus.Unlocked && !Axes.ContainsKey(quadrant.Id))
            {
              CreateAxes(q.Id);
            }
          }).AddToScene();
        }
      });
    }

    public void Tick(Tick tick)
    {
      foreach (var axesPair in Axes)
      {
        var (improvementProtectionAxis, freedomControlAxis) = axesPair.Value;
        // Uses AbsoluteSentiment from each axis's previous update, since the axes are ticked only
        // afterwards; a tie makes the freedom/control axis dominant.
        if (improvementProtectionAxis.AbsoluteSentiment > freedomControlAxis.AbsoluteSentiment)
        {
          improvementProtectionAxis.SetDominantAxis(true);
          freedomControlAxis.SetDominantAxis(false);
        }
        else
        {
          improvementProtectionAxis.SetDominantAxis(false);
          freedomControlAxis.SetDominantAxis(true);
        }

        improvementProtectionAxis.Tick(tick);
        freedomControlAxis.Tick(tick);
      }
    }

    public IPhilosophyAxis ImprovementProtectionAxis => GetAxes(SelectedQuadrant).Item1;
    public IPhilosophyAxis FreedomControlAxis => GetAxes(SelectedQuadrant).Item2;

    /// <summary>
    /// Dictionary indexer, so a quadrant without axes throws KeyNotFoundException.
    /// </summary>
    private Tuple<IPhilosophyAxis, IPhilosophyAxis> GetAxes(QuadrantId quadrantId) => Axes[quadrantId];

    public void SelectNextQuadrant()
    {
      // Wraps from the last index to 0; with three quadrants the order is 0, 1, 2, 0.
      _selectedQuadrantIndex += 1;
      if (_selectedQuadrantIndex > Axes.Count - 1)
      {
        _selectedQuadrantIndex = 0;
      }

      OnSelectedQuadrantChanged?.Invoke(SelectedQuadrant);
    }

    public void SelectPreviousQuadrant()
    {
      _selectedQuadrantIndex -= 1;
      if (_selectedQuadrantIndex < 0)
      {
        _selectedQuadrantIndex = Axes.Count - 1;
      }

      OnSelectedQuadrantChanged?.Invoke(SelectedQuadrant);
    }

    /// <summary>
    /// Position in the enumeration order of Axes.Keys; Axes must hold at least one entry, or
    /// ElementAt throws.
    /// </summary>
    public QuadrantId SelectedQuadrant => Axes.Keys.ElementAt(_selectedQuadrantIndex);
    public event PhilosophyQuadrantChangedHandler OnSelectedQuadrantChanged;
    public int NumberOfQuadrants => Axes.Count;
    public event PhilosophyNumberOfQuadrantsChangedHandler OnNumberOfQuadrantsChanged;

    private void CreateAxes(QuadrantId quadrantId)
    {
      // Item1 of each pair has Improvement as upper and Item2 has Freedom as upper, each with its
      // opposite type as lower.
      var improvementProtectionAxis = CreateAxis(PhilosophyType.Improvement, quadrantId);
      var freedomControlAxis = CreateAxis(PhilosophyType.Freedom, quadrantId);
      Axes.Add(quadrantId, new Tuple<IPhilosophyAxis, IPhilosophyAxis>(improvementProtectionAxis, freedomControlAxis));
      OnNumberOfQuadrantsChanged?.Invoke(NumberOfQuadrants);
    }

    private IPhilosophyAxis CreateAxis(PhilosophyType type, QuadrantId quadrantId)
    {
      PhilosophyType oppositeType = type.Opposite();

      var faction = _philosophicalFactionService.GetFaction(type, quadrantId);
      // First throws if no injected definition has this type.
      var definition = _definitions.First(m => m.Type == type);

      var oppositeFaction = _philosophicalFactionService.GetFaction(oppositeType, quadrantId);
      var oppositeDefinition = _definitions.First(m => m.Type == oppositeType);

      // Both philosophies share the modifiers, the balancing tick interval and a tolerance lookup
      // that is called on every effect strength evaluation.
      var philosophy = new Philosophy(
        type, faction, definition, _modifiers, _balancing.Philosophies.SentimentChangeIntervalInTicks,
        () => _toleranceService.Tolerance.Value);
      var oppositePhilosophy = new Philosophy(
        oppositeType, oppositeFaction, oppositeDefinition, _modifiers,
        _balancing.Philosophies.SentimentChangeIntervalInTicks, () => _toleranceService.Tolerance.Value);

      // Registers each definition's modifiers once per quadrant, here at axis creation rather than
      // on ticks.
      philosophy.ApplyModification();
      oppositePhilosophy.ApplyModification();

      // The agent count lambda is not filtered by quadrant.
      return new PhilosophyAxis(
        philosophy, oppositePhilosophy, _balancing.Philosophies, () => _agentService.ActiveAgents.Count);
    }
  }
}
