/*
 * Defines a copper upgrade that subtracts a serialized amount from the copper furnace task's
 * production-time modifications, keyed by its Type. It declares no constructor, so its tier stays
 * at whatever value the base class sets.
 */
using System;

using System.Collections.Generic;

using RALVALOR.Core.Balancings;

using RALVALOR.Core.Models.Buildings;

using RALVALOR.Core.Modifications;



using UnityEngine;



namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.CopperFurnace;



[Serializable]

public class CopperFurnace3LeatherGloves : BuildingUpgradeDefinition

{

    public override BuildingUpgradeType Type => BuildingUpgradeType.CopperFurnace3LeatherGloves;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.Copper;



    /// <summary>
    /// Defaults to 0.3, so the registered delegate returns -0.3 unless serialized data changes the
    /// field.
    /// </summary>
    [SerializeField] float productionSpeedDecrease = 0.3f;



    public override void Apply(Modifiers modifiers)

    {

        modifiers.Buildings.CopperFurnace.Task.ProductionTimeModifications.Add(

            Type,

            () => -productionSpeedDecrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // Yields the same collection that Apply writes to.
        yield return modifiers.Buildings.CopperFurnace.Task.ProductionTimeModifications;

    }

}
