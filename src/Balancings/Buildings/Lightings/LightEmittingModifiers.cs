/*
 * Turns nine serialized light settings (two cost multipliers, two intensity offsets, three radius
 * offsets, a radius multiplier and a forced-inactivity flag) into modified values. Each setting is
 * paired with a modifications object created in the constructor, and each public getter runs its
 * field through that object's Calculate on every read. The two constructors build the same nine
 * objects with the same category ids and differ only in scope: one targets a single building type,
 * the other the LightBuildings category, which AllBuildingsLightEmittingModifiers uses.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.Lightings;

[Serializable]
public abstract class LightEmittingModifiers
{
    /// <summary>
    /// Multipliers default to 1, while offsets and the flag keep their type defaults of 0 and
    /// false. These are the serialized bases that the getters pass to Calculate.
    /// </summary>
    [SerializeField]
    private float costMultiplier = 1f;
    [SerializeField]
    private float costRadiusOneMultiplier = 1f;

    [SerializeField]
    private int lightIntensityOffset;
    [SerializeField]
    private int lightIntensityInnerRadiusOffset;

    [SerializeField]
    private int radiusOffset;
    [SerializeField]
    private int innerRadiusOffset;
    [SerializeField]
    private int outerRadiusOffset;
    [SerializeField]
    private float radiusMultiplier = 1f;

    /// <summary>
    /// The only bool setting; IsForcedInactive reads it through ForcedInactivityModifications
    /// rather than returning it directly.
    /// </summary>
    [SerializeField]
    private bool forcedInactivity;

    /// <summary>
    /// Scopes every modifications object to the given building type. Each one pairs a category id
    /// with the name of the public getter and a selector of that getter; nameof keeps the name in
    /// step if the getter is renamed. Any modifications property added later must be assigned here
    /// and in the parameterless constructor, since a get-only property left unassigned is null and
    /// its getter would throw.
    /// </summary>
    protected LightEmittingModifiers(BuildingType buildingType)
    {
        CostModifications =
            new SinglePropertyFloatModifications<LightEmittingModifiers>(ModifierCategoryId.LightEmittingCosts,
                buildingType,
                nameof(CostMultiplier), m => m.CostMultiplier);
        CostRadiusOneModifications =
            new SinglePropertyFloatModifications<LightEmittingModifiers>(
                ModifierCategoryId.LightEmittingCostsRadiusOne, buildingType,
                nameof(CostRadiusOneMultiplier), m => m.CostRadiusOneMultiplier);

        LightIntensityModifications =
            new SinglePropertyIntModifications<LightEmittingModifiers>(ModifierCategoryId.LightIntensity,
                buildingType, nameof(LightIntensityOffset), m => m.LightIntensityOffset);
        LightIntensityInnerRadiusModifications =
            new SinglePropertyIntModifications<LightEmittingModifiers>(
                ModifierCategoryId.LightIntensityInnerRadius, buildingType, nameof(LightIntensityInnerRadiusOffset),
                m => m.LightIntensityInnerRadiusOffset);
        RadiusOffsetModifications =
            new SinglePropertyIntModifications<LightEmittingModifiers>(ModifierCategoryId.LightRadius, buildingType,
                nameof(RadiusOffset), m => m.RadiusOffset);
        InnerRadiusOffsetModifications =
            new SinglePropertyIntModifications<LightEmittingModifiers>(ModifierCategoryId.InnerLightRadius,
                buildingType, nameof(InnerRadiusOffset), m => m.InnerRadiusOffset);
        OuterRadiusOffsetModifications =
            new SinglePropertyIntModifications<LightEmittingModifiers>(ModifierCategoryId.OuterLightRadius,
                buildingType, nameof(OuterRadiusOffset), m => m.OuterRadiusOffset);
        RadiusMultiplierModifications =
            new SinglePropertyFloatModifications<LightEmittingModifiers>(ModifierCategoryId.LightRadius, buildingType,
                nameof(RadiusMultiplier), m => m.RadiusMultiplier);

        ForcedInactivityModifications =
            new BoolModifications<LightEmittingModifiers>(ModifierCategoryId.LightForcedInactivity, buildingType,
                nameof(IsForcedInactive), m => m.IsForcedInactive);
    }

    /// <summary>
    /// Builds the same nine objects with the same category ids and selectors as the typed
    /// constructor, but scoped to BuildingCategory.LightBuildings instead of a single building
    /// type. Keep both constructors in step when adding or changing a setting.
    /// </summary>
    protected LightEmittingModifiers()
    {
        CostModifications =
            new SinglePropertyFloatModifications<LightEmittingModifiers>(ModifierCategoryId.LightEmittingCosts,
                BuildingCategory.LightBuildings,
                nameof(CostMultiplier), m => m.CostMultiplier);
        CostRadiusOneModifications =
            new SinglePropertyFloatModifications<LightEmittingModifiers>(
                ModifierCategoryId.LightEmittingCostsRadiusOne, BuildingCategory.LightBuildings,
                nameof(CostRadiusOneMultiplier), m => m.CostRadiusOneMultiplier);

        LightIntensityModifications =
            new SinglePropertyIntModifications<LightEmittingModifiers>(ModifierCategoryId.LightIntensity,
                BuildingCategory.LightBuildings, nameof(LightIntensityOffset), m => m.LightIntensityOffset);
        LightIntensityInnerRadiusModifications =
            new SinglePropertyIntModifications<LightEmittingModifiers>(
                ModifierCategoryId.LightIntensityInnerRadius, BuildingCategory.LightBuildings, nameof(LightIntensityInnerRadiusOffset),
                m => m.LightIntensityInnerRadiusOffset);
        RadiusOffsetModifications =
            new SinglePropertyIntModifications<LightEmittingModifiers>(ModifierCategoryId.LightRadius, BuildingCategory.LightBuildings,
                nameof(RadiusOffset), m => m.RadiusOffset);
        InnerRadiusOffsetModifications =
            new SinglePropertyIntModifications<LightEmittingModifiers>(ModifierCategoryId.InnerLightRadius,
                BuildingCategory.LightBuildings, nameof(InnerRadiusOffset), m => m.InnerRadiusOffset);
        OuterRadiusOffsetModifications =
            new SinglePropertyIntModifications<LightEmittingModifiers>(ModifierCategoryId.OuterLightRadius,
                BuildingCategory.LightBuildings, nameof(OuterRadiusOffset), m => m.OuterRadiusOffset);
        RadiusMultiplierModifications =
            new SinglePropertyFloatModifications<LightEmittingModifiers>(ModifierCategoryId.LightRadius, BuildingCategory.LightBuildings,
                nameof(RadiusMultiplier), m => m.RadiusMultiplier);

        ForcedInactivityModifications =
            new BoolModifications<LightEmittingModifiers>(ModifierCategoryId.LightForcedInactivity, BuildingCategory.LightBuildings,
                nameof(IsForcedInactive), m => m.IsForcedInactive);
    }

    /// <summary>
    /// Get-only and assigned only in the constructors, so the pairing of each setting with its
    /// modifications object cannot be swapped after construction.
    /// </summary>
    public ISinglePropertyFloatModifications CostModifications { get; }
    public ISinglePropertyFloatModifications CostRadiusOneModifications { get; }
    
    public ISinglePropertyIntModifications LightIntensityModifications { get; }
    public ISinglePropertyIntModifications LightIntensityInnerRadiusModifications { get; }
    public ISinglePropertyIntModifications RadiusOffsetModifications { get; }
    public ISinglePropertyIntModifications InnerRadiusOffsetModifications { get; }
    public ISinglePropertyIntModifications OuterRadiusOffsetModifications { get; }
    public ISinglePropertyFloatModifications RadiusMultiplierModifications { get; }

    public IBoolModifications ForcedInactivityModifications { get; }

    /// <summary>
    /// Each getter below recomputes on every read; nothing here caches the result, so repeated
    /// reads repeat the Calculate call.
    /// </summary>
    [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
    public float CostMultiplier => CostModifications.Calculate(costMultiplier);
    [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
    public float CostRadiusOneMultiplier => CostRadiusOneModifications.Calculate(costRadiusOneMultiplier);

    /// <summary>
    /// Offsets use the int modifications type, so their results stay whole numbers. Only the two
    /// cost multipliers and the radius multiplier go through the float type.
    /// </summary>
    [Additive(ModificationEffectTrend.PositiveIsGood)]
    public int LightIntensityOffset => LightIntensityModifications.Calculate(lightIntensityOffset);
    
    [Additive(ModificationEffectTrend.PositiveIsGood)]
    public int LightIntensityInnerRadiusOffset => LightIntensityInnerRadiusModifications.Calculate(lightIntensityInnerRadiusOffset);

    [Additive(ModificationEffectTrend.PositiveIsGood)]
    public int RadiusOffset => RadiusOffsetModifications.Calculate(radiusOffset);
    [Additive(ModificationEffectTrend.PositiveIsGood)]
    public int InnerRadiusOffset => InnerRadiusOffsetModifications.Calculate(innerRadiusOffset);
    [Additive(ModificationEffectTrend.PositiveIsGood)]
    public int OuterRadiusOffset => OuterRadiusOffsetModifications.Calculate(outerRadiusOffset);
    [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
    public float RadiusMultiplier => RadiusMultiplierModifications.Calculate(radiusMultiplier);

    /// <summary>
    /// The flag goes through a bool modifications object, and its serialized base is false unless
    /// set in serialized data.
    /// </summary>
    [Enabling(ModificationEffectTrend.PositiveIsGood)]
    public bool IsForcedInactive => ForcedInactivityModifications.Calculate(forcedInactivity);
}
