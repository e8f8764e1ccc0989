/*
 * Defines a tier-3 crop-farming upgrade. Apply registers a delegate, keyed by the upgrade's own
 * Type, in the crop field's growth-time multiplier modifications. GetModifications reports that
 * same collection. The delegate captures this instance and reads the field each time it runs, so
 * it always returns the field's current value negated.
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

public class CropField3CropRotation : BuildingUpgradeDefinition

{

    public CropField3CropRotation() =>

        tier = TierId.Tier3;



    public override BuildingUpgradeType Type => BuildingUpgradeType.CropField3CropRotation;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.CropFarming;



    /// <summary>
    /// Serialized value that defaults to 0.3 unless saved data overrides it; Apply turns the
    /// default into a contribution of -0.3.
    /// </summary>
    [SerializeField] float cropGrowthTimeDecrease = 0.3f;



    public override void Apply(Modifiers modifiers)

    {

        modifiers.Buildings.CropField.Growth.GrowthTimeMultiplierModifications.Add(

            Type,

            () => -cropGrowthTimeDecrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // Yields exactly the one collection Apply writes to; if Apply's target changes, change
        // this yield with it.
        yield return modifiers.Buildings.CropField.Growth.GrowthTimeMultiplierModifications;

    }

}
