/*
 * Defines a copper upgrade with two effects on the copper ore mine task. It adds a negated value
 * to the movement-time modifications and a positive value to the bag-capacity modifications, both
 * under the same Type key in separate collections. GetModifications yields both collections.
 */
using System;

using System.Collections.Generic;

using RALVALOR.Core.Balancings;

using RALVALOR.Core.Models.Buildings;

using RALVALOR.Core.Modifications;



using UnityEngine;



namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.CopperOreMine;



[Serializable]

public class CopperOreMine4MineCarts : BuildingUpgradeDefinition

{

    public override BuildingUpgradeType Type => BuildingUpgradeType.CopperOreMine4MineCarts;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.Copper;



    /// <summary>
    /// Although the name says "increase", Apply negates this value: the default 0.2 contributes
    /// -0.2 to movement time.
    /// </summary>
    [SerializeField] float movementSpeedIncrease = 0.2f;

    /// <summary>
    /// Defaults to 0.5 and is contributed as +0.5 to bag capacity.
    /// </summary>
    [SerializeField] float carryCapacityIncrease = 0.5f;



    public override void Apply(Modifiers modifiers)

    {

        modifiers.Buildings.CopperOreMine.Task.MovementTimeModifications.Add(

            Type,

            () => -movementSpeedIncrease

        );

        modifiers.Buildings.CopperOreMine.Task.BagCapacityModifications.Add(

            Type,

            () => carryCapacityIncrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // The two yields follow the same order in which Apply fills the collections; any new
        // effect added to Apply should get a matching yield here.
        yield return modifiers.Buildings.CopperOreMine.Task.MovementTimeModifications;

        yield return modifiers.Buildings.CopperOreMine.Task.BagCapacityModifications;

    }

}
