/*
 * Defines a tier-1 lumber camp upgrade. Apply subtracts a serialized amount from the lumber camp
 * task's production-time modifications under its Type key, and GetModifications yields that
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

public class LumberCamp1SharperAxes : BuildingUpgradeDefinition

{

    public LumberCamp1SharperAxes() =>

        tier = TierId.Tier1;



    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.LumberCamp;

    public override BuildingUpgradeType Type => BuildingUpgradeType.LumberCamp1SharperAxes;



    /// <summary>
    /// This field has no initializer, so the delegate returns zero unless serialized data sets it;
    /// a stored 0.1 would contribute -0.1.
    /// </summary>
    [SerializeField] float productionTimeDecrease;



    public override void Apply(Modifiers modifiers)

    {

        // The negation here makes a positive stored value reduce production time.
        modifiers.Buildings.LumberCamp.Task.ProductionTimeModifications.Add(

            Type,

            () => -productionTimeDecrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // This is the same collection that Apply targets.
        yield return modifiers.Buildings.LumberCamp.Task.ProductionTimeModifications;

    }

}
