/*
 * Binds one philosophical faction in one quadrant to its definition. Sentiment is kept in the
 * faction and turned into modifier strength. ApplyModification gives the definition closures over
 * RelativeSentiment and EffectStrengthMultiplier, so later reads of those modifiers follow the
 * current sentiment, tolerance and axis role. Setting Sentiment notifies the collections from
 * Modifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Philosophies.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Philosophies
{
  public class Philosophy : IPhilosophy, IModifiable
  {
    private readonly Modifiers _modifiers;
    private readonly Func<int> _toleranceFunc;

    public Philosophy(
      PhilosophyType type, IPhilosophicalFaction faction, IPhilosophyDefinition definition, Modifiers modifiers,
      int sentimentChangeIntervalInTicks, Func<int> toleranceFunc)
    {
      // Faction and definition must match the given type; a mismatch throws before any field is
      // set.
      if (type != faction.PhilosophyType)
      {
        throw new ArgumentException($"must be of type {type}", nameof(faction));
      }

      if (type != definition.Type)
      {
        throw new ArgumentException($"must be of type {type}", nameof(definition));
      }

      _modifiers = modifiers;
      _toleranceFunc = toleranceFunc;
      Type = type;
      Faction = faction;
      Definition = definition;
      SentimentChangeIntervalInTicks = sentimentChangeIntervalInTicks;
    }

    public PhilosophyType Type { get; }
    public IPhilosophicalFaction Faction { get; }
    public IPhilosophyDefinition Definition { get; }

    public float Sentiment
    {
      get => Faction.Sentiment;


      set
      {
        Faction.Sentiment = value;
        Modifications.NotifyChange();
      }
    }

    public float MaxSentiment => 10;

    /// <summary>
    /// Scales sentiment against the maximum of 10, so a sentiment of 4 gives 0.4 and -3 gives -0.3.
    /// </summary>
    private float RelativeSentiment => Sentiment/MaxSentiment;

    public float SentimentChange
    {
      get => Faction.SentimentChange;
      set => Faction.SentimentChange = value;
    }

    public int SentimentChangeIntervalInTicks { get; }
    public QuadrantId QuadrantId => Faction.QuadrantId;
    public IEnumerable<IModifications> Modifications => Definition.GetModifications(_modifiers, QuadrantId);

    public void ApplyModification()
    {
      Definition.Apply(_modifiers, () => RelativeSentiment, EffectStrengthMultiplier, QuadrantId);
    }

    /// <summary>
    /// Lists the modification entries from the same three sources EffectStrengthMultiplier
    /// combines: this type, all philosophies, and the dominant or secondary axis set, chosen by
    /// IsInDominantAxis.
    /// </summary>
    public IEnumerable<Modification> EffectStrengthModifications
    {
      get
      {
        return _modifiers.Philosophies.GetModifiersFor(Type).EffectStrengthMultiplierModifications.FindAll()
          .Concat(_modifiers.Philosophies.All.EffectStrengthMultiplierModifications.FindAll())
          .Concat(
            (IsInDominantAxis
              ? _modifiers.Philosophies.DominantAxisEffectStrengthMultiplierModifications
              : _modifiers.Philosophies.SecondaryAxisEffectStrengthMultiplierModifications).FindAll());
      }
    }

    /// <summary>
    /// Set by PhilosophyAxis.SetDominantAxis; it switches which axis multiplier
    /// EffectStrengthMultiplier and EffectStrengthModifications use.
    /// </summary>
    public bool IsInDominantAxis { get; set; }

    public IEnumerable<Modification> NegativeToleranceEffectStrengthModifications
    {
      get
      {
        return _modifiers.Philosophies.GetModifiersFor(Type).EffectStrengthMultiplierPerNegativeToleranceModifications
          .FindAll();
      }
    }

    /// <summary>
    /// Sums three parts. The first is the type and all-philosophies multipliers minus 1, so two
    /// neutral values of 1 give 1. The second is the axis multiplier. The third is the
    /// per-negative-tolerance multiplier times tolerance clamped to -3..0 and made positive. Type
    /// 1.2, all 1, axis 0.5, per-tolerance 0.1 and tolerance -5 give 1.2 + 0.5 + 0.1*3 = 2.0; a
    /// tolerance of 2 adds nothing.
    /// </summary>
    private float EffectStrengthMultiplier()
    {
      float allMultiplier = _modifiers.Philosophies.GetModifiersFor(Type).EffectStrengthMultiplier +
                            _modifiers.Philosophies.All.EffectStrengthMultiplier - 1f;

      float negativeToleranceMultiplier =
        _modifiers.Philosophies.GetModifiersFor(Type).EffectStrengthMultiplierPerNegativeTolerance *
        Mathf.Abs(Mathf.Clamp(_toleranceFunc(), -3, 0));

      float axisMultiplier = IsInDominantAxis
        ? _modifiers.Philosophies.DominantAxisEffectStrengthMultiplier
        : _modifiers.Philosophies.SecondaryAxisEffectStrengthMultiplier;

      return allMultiplier + axisMultiplier + negativeToleranceMultiplier;
    }
  }
}
