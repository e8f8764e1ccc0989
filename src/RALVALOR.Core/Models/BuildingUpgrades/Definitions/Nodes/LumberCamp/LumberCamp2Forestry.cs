/*
 * Defines a tier-2 lumber camp upgrade. Apply adds a positive contribution, keyed by its Type, to
 * the lumber camp's tree-growth GrowthPMultiplier modifications, and GetModifications reports that
 * collection.
 */
using System;

using System.Collections.Generic;

using RALVALOR.Core.Balancings;

using RALVALOR.Core.Models.Buildings;

using RALVALOR.Core.Models.Tiers;

using RALVALOR.Core.Modifications;



using UnityEngine;



namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.LumberCamp;



[Serializable]

public class LumberCamp2Forestry : BuildingUpgradeDefinition

{

    public LumberCamp2Forestry() =>

        tier = TierId.Tier2;



    public override BuildingUpgradeType Type => BuildingUpgradeType.LumberCamp2Forestry;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.LumberCamp;



    /// <summary>
    /// This field has no initializer, so it is zero unless serialized data sets it. Unlike the time
    /// upgrades, it is not negated: 0.2 contributes +0.2.
    /// </summary>
    [SerializeField] float localTreeSpawnRateIncrease;



    public override void Apply(Modifiers modifiers)

    {

        // TreeGrowth belongs directly to LumberCamp, not to its Task.
        modifiers.Buildings.LumberCamp.TreeGrowth.GrowthPMultiplierModifications.Add(

            Type,

            () => localTreeSpawnRateIncrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // Matches the collection that Apply writes to.
        yield return modifiers.Buildings.LumberCamp.TreeGrowth.GrowthPMultiplierModifications;

    }

}
