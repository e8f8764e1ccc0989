/*
 * Defines a tier-3 beacon upgrade. Apply registers a positive light-intensity contribution under
 * its Type key, and GetModifications yields that collection as the only one the upgrade affects.
 */
using System;

using System.Collections.Generic;

using RALVALOR.Core.Balancings;

using RALVALOR.Core.Models.Buildings;

using RALVALOR.Core.Models.Tiers;

using RALVALOR.Core.Modifications;



using UnityEngine;



namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.Beacon;



[Serializable]

public class Beacon3BrighterBeacon : BuildingUpgradeDefinition

{

    public Beacon3BrighterBeacon() =>

        tier = TierId.Tier3;



    public override BuildingUpgradeType Type => BuildingUpgradeType.Beacon3BrighterBeacon;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.Beacon;



    /// <summary>
    /// Integer amount with no initializer, so it is zero until serialized data sets it. Unlike the
    /// beacon cost upgrade, Apply passes it through without negating it, so 2 contributes +2.
    /// </summary>
    [SerializeField] int lightIncrease;



    public override void Apply(Modifiers modifiers)

    {

        modifiers.Buildings.Beacon.LightEmitting.LightIntensityModifications.Add(

            Type,

            () => lightIncrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // This is the same single collection that Apply targets.
        yield return modifiers.Buildings.Beacon.LightEmitting.LightIntensityModifications;

    }

}
