/*
 * Defines a tier-2 crop-farming upgrade. Apply adds an integer contribution, keyed by its Type, to
 * the crop farm's area-radius modifications, and GetModifications reports that collection.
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

public class CropFarm2Range : BuildingUpgradeDefinition

{

    public CropFarm2Range() =>

        tier = TierId.Tier2;



    public override BuildingUpgradeType Type => BuildingUpgradeType.CropFarm2Range;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.CropFarming;



    /// <summary>
    /// This field has no initializer, so it is zero until serialized data sets it. Apply
    /// contributes it unnegated, so 3 adds +3 to the radius.
    /// </summary>
    [SerializeField] int radiusIncrease;



    public override void Apply(Modifiers modifiers)

    {

        // The area radius belongs to CropFarm itself, not to its Task.
        modifiers.Buildings.CropFarm.AreaRadiusModifications.Add(

            Type,

            () => radiusIncrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        yield return modifiers.Buildings.CropFarm.AreaRadiusModifications;

    }

}
