/*
 * Defines a tier-2 beacon upgrade. Apply adds a delegate, keyed by its Type, to the beacon's
 * light-emitting cost modifications, and GetModifications lists that single collection as the
 * upgrade's only effect.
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

public class Beacon2EconomicalFlame : BuildingUpgradeDefinition

{

    public Beacon2EconomicalFlame() =>

        tier = TierId.Tier2;



    public override BuildingUpgradeType Type => BuildingUpgradeType.Beacon2EconomicalFlame;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.Beacon;



    /// <summary>
    /// This field has no initializer, so the delegate contributes zero unless serialized data sets
    /// a value; a stored 0.25 would contribute -0.25.
    /// </summary>
    [SerializeField] float beaconLightCostDecrease;



    public override void Apply(Modifiers modifiers)

    {

        // The lambda reads the field each time it is invoked, not once when Apply runs.
        modifiers.Buildings.Beacon.LightEmitting.CostModifications.Add(

            Type,

            () => -beaconLightCostDecrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // Matches the single collection that Apply writes to.
        yield return modifiers.Buildings.Beacon.LightEmitting.CostModifications;

    }

}
