/*
 * Exposes the explorer platform's exploring duration multiplier as a modifiable value: a
 * serialized base of 1 is run through a modifications object scoped to the
 * ExplorerPlatformExploringDurationMultiplier category and the ExplorerPlatform building type.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.ExplorerPlatform;

[Serializable]
public class ExplorerPlatformTaskModifiers : TaskModifiers
{
    [SerializeField]
    private float exploringDurationMultiplier = 1f;

    public ISinglePropertyFloatModifications ExploringDurationMultiplierModifications =
        new SinglePropertyFloatModifications<ExplorerPlatformTaskModifiers>(
            ModifierCategoryId.ExplorerPlatformExploringDurationMultiplier,
            BuildingType.ExplorerPlatform,
            nameof(ExploringDurationMultiplier),
            m => m.ExploringDurationMultiplier);

    public ExplorerPlatformTaskModifiers() : base(BuildingType.ExplorerPlatform)
    {
    }

    /// <summary>
    /// Recomputed on each read by calling Calculate on the serialized base; nothing here caches the
    /// result.
    /// </summary>
    [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
    public float ExploringDurationMultiplier =>
        ExploringDurationMultiplierModifications.Calculate(exploringDurationMultiplier);
}
