/*
 * Defines a tier-1 explorer platform upgrade. Apply adds a negated movement-time contribution,
 * keyed by its Type, to the explorer platform task, and GetModifications yields that collection.
 */
using System;

using System.Collections.Generic;

using RALVALOR.Core.Balancings;

using RALVALOR.Core.Models.Buildings;

using RALVALOR.Core.Models.Tiers;

using RALVALOR.Core.Modifications;



using UnityEngine;



namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.ExplorerPlatform;



[Serializable]

public class ExplorerPlatform1ChargingTheShadows : BuildingUpgradeDefinition

{

    public ExplorerPlatform1ChargingTheShadows() =>

        tier = TierId.Tier1;



    public override BuildingUpgradeType Type => BuildingUpgradeType.ExplorerPlatform1ChargingTheShadows;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.ExplorerPlatform;



    /// <summary>
    /// This field has no initializer, so the delegate returns zero unless serialized data sets it;
    /// a stored 0.15 would contribute -0.15.
    /// </summary>
    [SerializeField] float movementTimeDecrease;



    public override void Apply(Modifiers modifiers)

    {

        // The closure reads the field on every call, so a later change to the serialized value is
        // picked up without calling Apply again.
        modifiers.Buildings.ExplorerPlatform.Task.MovementTimeModifications.Add(

            Type,

            () => -movementTimeDecrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // This is the same collection that Apply targets.
        yield return modifiers.Buildings.ExplorerPlatform.Task.MovementTimeModifications;

    }

}
