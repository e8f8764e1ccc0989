/*
 * Control philosophy effects, each scaled by relative sentiment times effect multiplier: it raises
 * the influence gain multiplier and the riot and panic threshold offsets, but only outside outpost
 * quadrants. GetModifications checks the same condition, so the collections it names are exactly
 * those Apply adds to.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Agents;
using RALVALOR.Core.Balancings.Panic;
using RALVALOR.Core.Balancings.TribeGrowth;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Philosophies.Definitions.Types
{
  [Serializable]
  public class ControlDefinition : PhilosophyDefinition
  {
    /// <summary>
    /// Full-strength values, reached when relative sentiment times effect multiplier is 1; a
    /// relative sentiment of 0.5 with multiplier 1 gives an influence increase of 0.165 and a riot
    /// offset of 5.
    /// </summary>
    [SerializeField]
    private float influenceGainMultiplierIncrease = 0.33f;

    [SerializeField]
    private int riotThresholdOffsetIncrease = 10;

    [SerializeField]
    private int panicThresholdOffsetIncrease = 10;
    public override PhilosophyType Type => PhilosophyType.Control;

    public override void Apply(
      Modifiers modifiers, Func<float> relativeSentiment, Func<float> effectMultiplier, QuadrantId quadrantId)
    {
      if (!quadrantId.IsOutpostQuadrant())
      {
        // Each value is passed as a lambda, so it is computed from sentiment and multiplier
        // whenever it is read, not fixed at registration.
        modifiers.InfluenceGain.Modifications.Add(
          Type, m => m.IncreaseMultiplier,
          () => influenceGainMultiplierIncrease*relativeSentiment()*effectMultiplier());
        modifiers.Riot.ThresholdOffsetModifications.Add(
          Type,
          () => riotThresholdOffsetIncrease*relativeSentiment()*effectMultiplier());
        modifiers.Panic.ThresholdOffsetModifications.Add(
          Type,
          () => panicThresholdOffsetIncrease*relativeSentiment()*effectMultiplier());
      }
    }

    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers, QuadrantId quadrantId)
    {
      if (!quadrantId.IsOutpostQuadrant())
      {
        yield return modifiers.InfluenceGain.Modifications;
        yield return modifiers.Riot.ThresholdOffsetModifications;
        yield return modifiers.Panic.ThresholdOffsetModifications;
      }
    }
  }
}
