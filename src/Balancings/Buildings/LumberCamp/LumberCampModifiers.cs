/*
 * Lumber camp modifiers: tags the shared building modifiers with the LumberCamp type and nests
 * task modifiers plus tree-growth area modifiers.
 */
using System;
using RALVALOR.Core.Balancings.GrowingResources;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.LumberCamp;

[Serializable]
public class LumberCampModifiers : BuildingModifiers
{
    [SerializeField]
    private LumberCampTaskModifiers task = new LumberCampTaskModifiers();
    /// <summary>
    /// Keyed by the TreeGrowth category and the LumberCamp building type, both passed at field
    /// initialization.
    /// </summary>
    [SerializeField]
    private GrowingResourceBuildingAreaModifiers treeGrowth =
        new GrowingResourceBuildingAreaModifiers(ModifierCategoryId.TreeGrowth, BuildingType.LumberCamp);

    public LumberCampModifiers() : base(BuildingType.LumberCamp)
    {
    }

    public LumberCampTaskModifiers Task => task;
    public GrowingResourceBuildingAreaModifiers TreeGrowth => treeGrowth;
}
