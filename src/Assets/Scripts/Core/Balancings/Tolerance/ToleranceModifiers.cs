/*
 * Computes tolerance modifiers: an additive offset, a cost multiplier and three on/off switches.
 * For each one, the property passes the serialized field to the Calculate method of its own
 * modification object, which is keyed by a TribeAttributeType. The attributes on the properties
 * record how each value is combined and whether a higher value counts as better, worse or neutral.
 */
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Tribe;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Tolerance
{
  [System.Serializable]
  public class ToleranceModifiers
  {
    [Additive(ModificationEffectTrend.PositiveIsGood)]
    public int ToleranceOffset => ToleranceOffsetModifications.Calculate(toleranceOffset);

    /// <summary>
    /// The serialized base defaults to 1, so with no modifications the multiplier is 1 and leaves a
    /// cost as it is. NegativeIsGood marks a lower multiplier as the better outcome.
    /// </summary>
    [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
    public float ChangeCostsMultiplier => ChangeCostsMultiplierModifications.Calculate(changeCostsMultiplier);

    /// <summary>
    /// The bool switches start as false in their fields. Calculate receives that serialized base
    /// each time the property is read.
    /// </summary>
    [Enabling(ModificationEffectTrend.AlwaysGood)]
    public bool CannotBecomeNegative => CannotBecomeNegativeModifications.Calculate(cannotBecomeNegative);

    [Enabling(ModificationEffectTrend.Neutral)]
    public bool ChangeCostsAgentLoss => ChangeCostsAgentLossModifications.Calculate(changeCostsAgentLoss);

    [Enabling(ModificationEffectTrend.Neutral)]
    public bool PanicSetsBaseToleranceToZero => PanicSetsBaseToleranceToZeroModifications.Calculate(panicSetsBaseToleranceToZero);

    [SerializeField]
    private int toleranceOffset;

    [SerializeField]
    private float changeCostsMultiplier = 1;

    [SerializeField]
    private bool cannotBecomeNegative;

    [SerializeField]
    private bool changeCostsAgentLoss;

    [SerializeField]
    private bool panicSetsBaseToleranceToZero;

    /// <summary>
    /// Each property here is created once per instance and linked to one tribe attribute and one
    /// property name. The lambda reads that property back from a ToleranceModifiers.
    /// </summary>
    public ISinglePropertyIntModifications ToleranceOffsetModifications { get; } = new SinglePropertyIntModifications<ToleranceModifiers>(
      TribeAttributeType.Tolerance,
      nameof(ToleranceOffset),
      m => m.ToleranceOffset);

    public ISinglePropertyFloatModifications ChangeCostsMultiplierModifications { get; } = new SinglePropertyFloatModifications<ToleranceModifiers>(
      TribeAttributeType.ToleranceChangeCosts,
      nameof(ChangeCostsMultiplier),
      m => m.ChangeCostsMultiplier);

    public IBoolModifications CannotBecomeNegativeModifications { get; } = new BoolModifications<ToleranceModifiers>(
      TribeAttributeType.ToleranceCannotBecomeNegative,
      nameof(CannotBecomeNegative),
      m => m.CannotBecomeNegative);

    public IBoolModifications ChangeCostsAgentLossModifications { get; } = new BoolModifications<ToleranceModifiers>(
      TribeAttributeType.ToleranceChangeCostsAgentLoss,
      nameof(ChangeCostsAgentLoss),
      m => m.ChangeCostsAgentLoss);

    public IBoolModifications PanicSetsBaseToleranceToZeroModifications { get; } = new BoolModifications<ToleranceModifiers>(
      TribeAttributeType.PanicSetsBaseToleranceToZero,
      nameof(PanicSetsBaseToleranceToZero),
      m => m.PanicSetsBaseToleranceToZero);
  }
}
