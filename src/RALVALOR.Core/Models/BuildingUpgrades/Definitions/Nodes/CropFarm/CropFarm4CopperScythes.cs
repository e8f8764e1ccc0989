/*
 * Defines a crop-farming upgrade that adds a positive contribution, keyed by its Type, to the crop
 * farm task's production outcome modifications. It declares no constructor, so its tier comes from
 * the base class.
 */
using System;

using System.Collections.Generic;

using RALVALOR.Core.Balancings;

using RALVALOR.Core.Models.Buildings;

using RALVALOR.Core.Models.Tiers;

using RALVALOR.Core.Modifications;



using UnityEngine;



namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.CropFarm;



[Serializable]

public class CropFarm4CopperScythes : BuildingUpgradeDefinition

{

    public override BuildingUpgradeType Type => BuildingUpgradeType.CropFarm4CopperScythes;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.CropFarming;



    /// <summary>
    /// Defaults to 0.5 and is contributed unchanged as +0.5.
    /// </summary>
    [SerializeField] float productionOutcomeIncrease = 0.5f;



    public override void Apply(Modifiers modifiers)

    {

        modifiers.Buildings.CropFarm.Task.ProductionOutcomeModifications.Add(

            Type,

            () => productionOutcomeIncrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // Yields the same collection that Apply targets.
        yield return modifiers.Buildings.CropFarm.Task.ProductionOutcomeModifications;

    }

}
