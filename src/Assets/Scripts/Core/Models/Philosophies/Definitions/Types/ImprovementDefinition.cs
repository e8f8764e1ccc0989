/*
 * Improvement philosophy effects, registered per quadrant in every quadrant including outposts:
 * building production outcome goes down, agent discontent goes down and research point outcome
 * goes up, each scaled by relative sentiment times effect multiplier.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Agents;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Philosophies.Definitions.Types
{
  [Serializable]
  public class ImprovementDefinition : PhilosophyDefinition
  {
    [SerializeField]
    private float productionOutcomeDecrease = 0.2f;

    [SerializeField]
    private float agentDiscontentDecrease = 20f;

    [SerializeField]
    private float researchPointProductionIncrease = 0.33f;
    public override PhilosophyType Type => PhilosophyType.Improvement;

    public override void Apply(
      Modifiers modifiers, Func<float> relativeSentiment, Func<float> effectMultiplier, QuadrantId quadrantId)
    {
      // Negated so that positive sentiment lowers production; at relative sentiment 1 and
      // multiplier 1 the default gives -0.2, and a negative relative sentiment turns it into an
      // increase.
      modifiers.Buildings.AllBuildings.ProductionOutcomeModifications.AddQuadrant(
        Type,
        () => -productionOutcomeDecrease*relativeSentiment()*effectMultiplier(), quadrantId);
      modifiers.Agent.Discontent.Modifications.AddQuadrant(
        Type,
        () => -agentDiscontentDecrease*relativeSentiment()*effectMultiplier(), quadrantId);
      modifiers.Buildings.AllBuildings.ResearchPointsOutcomeModifications.AddQuadrant(
        Type,
        () => researchPointProductionIncrease*relativeSentiment()*effectMultiplier(), quadrantId);
    }

    /// <summary>
    /// Returns the same three collections Apply adds to, whatever quadrantId is, because Apply has
    /// no outpost condition.
    /// </summary>
    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers, QuadrantId quadrantId)
    {
      yield return modifiers.Agent.Discontent.Modifications;
      yield return modifiers.Buildings.AllBuildings.ResearchPointsOutcomeModifications;
      yield return modifiers.Buildings.AllBuildings.ProductionOutcomeModifications;
    }
  }
}
