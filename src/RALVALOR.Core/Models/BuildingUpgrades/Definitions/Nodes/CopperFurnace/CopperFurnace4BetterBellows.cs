/*
 * Defines a copper upgrade that subtracts a serialized amount from the wood the copper furnace
 * needs per production cycle, keyed by its Type. No tier is set here, so the base class decides
 * it.
 */
using System;

using System.Collections.Generic;

using RALVALOR.Core.Balancings;

using RALVALOR.Core.Models.Buildings;

using RALVALOR.Core.Modifications;



using UnityEngine;



namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.CopperFurnace;



[Serializable]

public class CopperFurnace4BetterBellows : BuildingUpgradeDefinition

{

    public override BuildingUpgradeType Type => BuildingUpgradeType.CopperFurnace4BetterBellows;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.Copper;



    /// <summary>
    /// Defaults to 0.3, so the delegate contributes -0.3 to the wood required per cycle.
    /// </summary>
    [SerializeField] float woodUsagePerCopperProducedReduction = 0.3f;



    public override void Apply(Modifiers modifiers)

    {

        // This collection belongs directly to CopperFurnace, unlike the production-time
        // collection, which sits under Task.
        modifiers.Buildings.CopperFurnace.RequiredWoodPerProductionCycleModifications.Add(

            Type,

            () => -woodUsagePerCopperProducedReduction

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        yield return modifiers.Buildings.CopperFurnace.RequiredWoodPerProductionCycleModifications;

    }

}
