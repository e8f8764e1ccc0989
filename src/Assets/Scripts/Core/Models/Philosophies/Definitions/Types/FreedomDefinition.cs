/*
 * Freedom philosophy effects, scaled by relative sentiment times effect multiplier. Outside
 * outpost quadrants it lowers the influence gain multiplier and adds tribe growth. In every
 * quadrant, outposts included, it offsets agents' opinion of all groups for that quadrant.
 * GetModifications follows the same split.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Agents;
using RALVALOR.Core.Balancings.TribeGrowth;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;
using UnityEngine.Serialization;

namespace RALVALOR.Core.Models.Philosophies.Definitions.Types
{
  [Serializable]
  public class FreedomDefinition : PhilosophyDefinition
  {
    [SerializeField]
    private float influenceGainMultiplierDecrease = 0.33f;

    [SerializeField]
    private float tribeGrowthModification = 0.15f;

    [SerializeField]
    private float opinionOfGroupsOffset = 20f;
    public override PhilosophyType Type => PhilosophyType.Freedom;

    public override void Apply(
      Modifiers modifiers, Func<float> relativeSentiment, Func<float> effectMultiplier, QuadrantId quadrantId)
    {
      if (!quadrantId.IsOutpostQuadrant())
      {
        // The sign is negated, so a positive relative sentiment lowers the multiplier, by up to
        // 0.33 at the default with multiplier 1.
        modifiers.InfluenceGain.Modifications.Add(
          Type, m => m.IncreaseMultiplier,
          () => -influenceGainMultiplierDecrease*relativeSentiment()*effectMultiplier());
        modifiers.TribeGrowth.GrowthModifications.Add(
          Type,
          () => tribeGrowthModification*relativeSentiment()*effectMultiplier());
      }

      // Rounded up to a whole number: with the default offset 20 and multiplier 1, relative
      // sentiment 0.25 gives 5 and 0.26 gives ceil(5.2) = 6.
      modifiers.Agent.Opinions.AllGroups.OffsetModifications.AddQuadrant(
        Type,
        () => Mathf.CeilToInt(opinionOfGroupsOffset*relativeSentiment()*
                              effectMultiplier()), quadrantId);
    }

    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers, QuadrantId quadrantId)
    {
      if (!quadrantId.IsOutpostQuadrant())
      {
        yield return modifiers.InfluenceGain.Modifications;
        yield return modifiers.TribeGrowth.GrowthModifications;
      }

      yield return modifiers.Agent.Opinions.AllGroups.OffsetModifications;
    }
  }
}
