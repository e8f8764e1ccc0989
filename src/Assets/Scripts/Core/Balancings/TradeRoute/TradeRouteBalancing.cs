/*
 * Defines the trade route settings: a pause after each trade cycle, default 60 ticks, passenger
 * slots, default 2, and resource slots, default 2 with 100 capacity each. Each settings class has
 * a matching modifiers class. Each modifiers class keeps serialized offsets or multipliers and
 * computes them through modification objects keyed by ModifierCategoryId. TradeRouteBalancing
 * groups the base settings and TradeRouteModifiers groups the modifiers, with nested instances
 * created inline.
 */
using System;
using RALVALOR.Core.Models.Tiles;
using UnityEngine;

namespace RALVALOR.Core.Balancings.TradeRoutes
{
  [Serializable]
  public class TradeBalancing
  {
    public int NumberOfPassengerSlots => numberOfPassengerSlots;

    [SerializeField]
    private int numberOfPassengerSlots = 2;
  }

  /// <summary>
  /// Kept separate from TradeBalancing. The base slot count lives there, and the offset lives here.
  /// </summary>
  [Serializable]
  public class TradeModifiers
  {
    [UnityEngine.SerializeField]
    private int numberOfPassengerSlotsOffset = 0;

    /// <summary>
    /// Calculate receives the serialized offset, which defaults to 0, each time the property is
    /// read.
    /// </summary>
    [Attributes.Additive(Modifications.ModificationEffectTrend.PositiveIsGood)]
    public int NumberOfPassengerSlotsOffset => NumberOfPassengerSlotsOffsetModifications.Calculate(numberOfPassengerSlotsOffset);

    public Modifications.ISinglePropertyIntModifications NumberOfPassengerSlotsOffsetModifications { get; } = new Modifications.SinglePropertyIntModifications<TradeModifiers>(
      Modifications.Modifiers.ModifierCategoryId.TradeNumberOfPassengerSlots,
      nameof(NumberOfPassengerSlotsOffset),
      m => m.NumberOfPassengerSlotsOffset);
  }

  /// <summary>
  /// Resource slot count and capacity are stored separately, so each one can be tuned on its own.
  /// </summary>
  [Serializable]
  public class TradeResourcesBalancing
  {
    public int NumberOfResourceSlots => numberOfResourceSlots;

    public int CapacityPerSlot => capacityPerSlot;

    [SerializeField]
    private int numberOfResourceSlots = 2;

    [SerializeField]
    private int capacityPerSlot = 100;
  }

  [Serializable]
  public class TradeResourcesModifiers
  {
    [UnityEngine.SerializeField]
    private int numberOfResourceSlotsOffset = 0;

    [Attributes.Additive(Modifications.ModificationEffectTrend.PositiveIsGood)]
    public int NumberOfResourceSlotsOffset => NumberOfResourceSlotsOffsetModifications.Calculate(numberOfResourceSlotsOffset);

    public Modifications.ISinglePropertyIntModifications NumberOfResourceSlotsOffsetModifications { get; } = new Modifications.SinglePropertyIntModifications<TradeResourcesModifiers>(
      Modifications.Modifiers.ModifierCategoryId.TradeNumberOfResourceSlots,
      nameof(NumberOfResourceSlotsOffset),
      m => m.NumberOfResourceSlotsOffset);

    /// <summary>
    /// Multiplicative with PositiveIsGood, so a larger multiplier counts as better. The base
    /// defaults to 1.
    /// </summary>
    [Attributes.Multiplicative(Modifications.ModificationEffectTrend.PositiveIsGood)]
    public float CapacityMultiplier => CapacityMultiplierModifications.Calculate(capacityMultiplier);

    [SerializeField]
    private float capacityMultiplier = 1;

    /// <summary>
    /// Registered under the trade resource capacity category. It is separate from the slot-count
    /// category used above, so capacity and slot modifications are tracked apart.
    /// </summary>
    public Modifications.ISinglePropertyFloatModifications CapacityMultiplierModifications { get; } = new Modifications.SinglePropertyFloatModifications<TradeResourcesModifiers>(
      Modifications.Modifiers.ModifierCategoryId.TradeResourceCapacity,
      nameof(CapacityMultiplier),
      m => m.CapacityMultiplier);
  }

  [Serializable]
  public class TradeRouteBalancing
  {
    public int PauseAfterTradeCycleTicks => pauseAfterTradeCycleTicks;

    public TradeBalancing Trade => trade;

    public TradeResourcesBalancing Resources => resources;

    /// <summary>
    /// Pause length in ticks after a trade cycle. It has no matching modifier, so it comes only
    /// from serialized data.
    /// </summary>
    [SerializeField]
    private int pauseAfterTradeCycleTicks = 60;

    [SerializeField]
    private TradeBalancing trade = new TradeBalancing();

    [SerializeField]
    private TradeResourcesBalancing resources = new TradeResourcesBalancing();
  }

  /// <summary>
  /// Mirrors the layout of TradeRouteBalancing without the pause value, pairing each base settings
  /// class with its modifiers.
  /// </summary>
  [Serializable]
  public class TradeRouteModifiers
  {
    public TradeResourcesModifiers Resources => resources;

    public TradeModifiers Trade => trade;

    [SerializeField]
    private TradeResourcesModifiers resources = new TradeResourcesModifiers();

    [SerializeField]
    private TradeModifiers trade = new TradeModifiers();
  }
}
