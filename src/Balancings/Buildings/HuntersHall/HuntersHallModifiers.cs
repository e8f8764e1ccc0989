/*
 * Turns four serialized base values of the hunters hall (fear reduction per food produced and
 * three effects after an animal kill) into modified values. Each computed property passes its
 * field through a modifications object keyed by its own category id, and the nested task modifiers
 * carry the HuntersHall building type. The numeric fields have no initializer, so each base is 0
 * unless set in serialized data.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.HuntersHall;

[Serializable]
public class HuntersHallModifiers : BuildingModifiers
{
    [SerializeField]
    private float fearReductionPerFoodProduced;
    [Header("On animal kill modifiers")]
    [SerializeField]
    private float disappearingChanceAfterAnimalKill;
    [SerializeField]
    private int foodNeedSatisfactionAfterAnimalKill;
    [SerializeField]
    private int spiritualNeedSatisfactionAfterAnimalKill;
    [SerializeField]
    private HuntersHallTaskModifiers task = new HuntersHallTaskModifiers();

    /// <summary>
    /// Get-only auto property, unlike the three modifications below, which are public fields. All
    /// four are built without a building type argument, unlike the task-level ones.
    /// </summary>
    public ISinglePropertyFloatModifications FearReductionPerFoodProducedModifications { get; } =
        new SinglePropertyFloatModifications<HuntersHallModifiers>(
            ModifierCategoryId.FearReductionPerFoodProduced,
            nameof(FearReductionPerFoodProduced),
            m => m.FearReductionPerFoodProduced);

    public ISinglePropertyFloatModifications DisappearingChanceAfterAnimalKillModifications =
        new SinglePropertyFloatModifications<HuntersHallModifiers>(ModifierCategoryId.ChanceToDisappearAfterAnimalKill,
            nameof(DisappearingChanceAfterAnimalKill),
            m => m.DisappearingChanceAfterAnimalKill);

    public ISinglePropertyIntModifications FoodNeedSatisfactionAfterAnimalKillModifications =
        new SinglePropertyIntModifications<HuntersHallModifiers>(
            ModifierCategoryId.FoodNeedSatisfactionAfterAnimalKill,
            nameof(FoodNeedSatisfactionAfterAnimalKill), m => m.FoodNeedSatisfactionAfterAnimalKill);

    public ISinglePropertyIntModifications SpiritualNeedSatisfactionAfterAnimalKillModifications =
        new SinglePropertyIntModifications<HuntersHallModifiers>(
            ModifierCategoryId.SpiritualNeedSatisfactionAfterAnimalKill,
            nameof(SpiritualNeedSatisfactionAfterAnimalKill), m => m.SpiritualNeedSatisfactionAfterAnimalKill);

    public HuntersHallModifiers() : base(BuildingType.HuntersHall)
    {
    }

    public HuntersHallTaskModifiers Task => task;

    /// <summary>
    /// Each computed property below calls Calculate on its serialized base at every read. The
    /// selector lambdas above point at these computed properties, not at the raw fields.
    /// </summary>
    [Additive(ModificationEffectTrend.PositiveIsGood)]
    public float FearReductionPerFoodProduced => FearReductionPerFoodProducedModifications.Calculate(fearReductionPerFoodProduced);

    [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
    public float DisappearingChanceAfterAnimalKill => DisappearingChanceAfterAnimalKillModifications.Calculate(disappearingChanceAfterAnimalKill);

    /// <summary>
    /// Need satisfaction values go through the int modifications type, so their results stay whole
    /// numbers.
    /// </summary>
    [Additive(ModificationEffectTrend.PositiveIsGood)]
    public int FoodNeedSatisfactionAfterAnimalKill => FoodNeedSatisfactionAfterAnimalKillModifications.Calculate(foodNeedSatisfactionAfterAnimalKill);

    [Additive(ModificationEffectTrend.PositiveIsGood)]
    public int SpiritualNeedSatisfactionAfterAnimalKill => SpiritualNeedSatisfactionAfterAnimalKillModifications.Calculate(spiritualNeedSatisfactionAfterAnimalKill);
}
