/*
 * Computes tribe growth modifiers: a flat growth offset, a switch for unlimited capacity, and an
 * offset per fire radius above one. Each property passes its serialized field to Calculate on a
 * modification object keyed by a TribeAttributeType.
 */
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Tribe;
using UnityEngine;

namespace RALVALOR.Core.Balancings.TribeGrowth
{
  [System.Serializable]
  public class TribeGrowthModifiers
  {
    [Additive(ModificationEffectTrend.PositiveIsGood)]
    public float GrowthOffset => GrowthModifications.Calculate(growthOffset);

    /// <summary>
    /// Enabling with Neutral, so turning it on is marked as neither good nor bad. Its field
    /// defaults to false.
    /// </summary>
    [Enabling(ModificationEffectTrend.Neutral)]
    public bool UnlimitedTribeCapacity => UnlimitedTribeCapacityModifications.Calculate(unlimitedTribeCapacity);

    [Additive(ModificationEffectTrend.PositiveIsGood)]
    public float GrowthOffsetPerFireRadiusAboveOne => GrowthOffsetPerFireRadiusAboveOneModifications.Calculate(growthOffsetPerFireRadiusAboveOne);

    /// <summary>
    /// Created once per instance and linked to the Growth attribute. The lambda reads GrowthOffset
    /// back from a TribeGrowthModifiers.
    /// </summary>
    public ISinglePropertyFloatModifications GrowthModifications { get; } = new SinglePropertyFloatModifications<TribeGrowthModifiers>(TribeAttributeType.Growth, nameof(GrowthOffset),
      m => m.GrowthOffset);

    public IBoolModifications UnlimitedTribeCapacityModifications { get; } = new BoolModifications<TribeGrowthModifiers>(
      TribeAttributeType.UnlimitedTribeCapacity,
      nameof(UnlimitedTribeCapacity),
      m => m.UnlimitedTribeCapacity);

    public ISinglePropertyFloatModifications GrowthOffsetPerFireRadiusAboveOneModifications { get; } = new SinglePropertyFloatModifications<TribeGrowthModifiers>(
      TribeAttributeType.GrowthOffsetPerFireRadiusAboveOne, 
      nameof(GrowthOffsetPerFireRadiusAboveOne),
      m => m.GrowthOffsetPerFireRadiusAboveOne);

    /// <summary>
    /// The serialized bases have no initializers, so they start at 0, false and 0 unless set in
    /// data.
    /// </summary>
    [SerializeField]
    private float growthOffset;

    [SerializeField]
    private bool unlimitedTribeCapacity;

    [SerializeField]
    private float growthOffsetPerFireRadiusAboveOne;
  }
}
