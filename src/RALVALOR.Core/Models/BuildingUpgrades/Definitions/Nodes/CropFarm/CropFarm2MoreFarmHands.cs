/*
 * Defines a tier-2 crop-farming upgrade. Apply adds an integer contribution, keyed by its Type, to
 * the crop farm's count of assignable agents, and GetModifications reports that collection.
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

public class CropFarm2MoreFarmHands : BuildingUpgradeDefinition

{

    public CropFarm2MoreFarmHands() =>

        tier = TierId.Tier2;



    public override BuildingUpgradeType Type => BuildingUpgradeType.CropFarm2MoreFarmHands;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.CropFarming;



    /// <summary>
    /// This field has no initializer, so it is zero unless serialized data sets it; a stored 1
    /// would contribute one more assignable agent.
    /// </summary>
    [SerializeField] int numberOfWorkersIncrease;



    public override void Apply(Modifiers modifiers)

    {

        modifiers.Buildings.CropFarm.NumberOfAssignableAgentsModifications.Add(

            Type,

            () => numberOfWorkersIncrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // Matches the collection that Apply writes to.
        yield return modifiers.Buildings.CropFarm.NumberOfAssignableAgentsModifications;

    }

}
