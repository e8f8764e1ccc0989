/*
 * Defines a tier-2 hunters hall upgrade. Apply adds a negated movement-time contribution, keyed by
 * its Type, to the hunters hall task, and GetModifications reports that collection.
 */
using System;

using System.Collections.Generic;

using RALVALOR.Core.Balancings;

using RALVALOR.Core.Models.Buildings;

using RALVALOR.Core.Models.Tiers;

using RALVALOR.Core.Modifications;



using UnityEngine;



namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.HuntersHall;



[Serializable]

public class HuntersHall2SwiftStalkers : BuildingUpgradeDefinition

{

    public HuntersHall2SwiftStalkers() =>

        tier = TierId.Tier2;



    public override BuildingUpgradeType Type => BuildingUpgradeType.HuntersHall2SwiftStalkers;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.HuntersHall;



    /// <summary>
    /// This field has no initializer, so it is zero unless serialized data sets it; a stored 0.2
    /// would contribute -0.2.
    /// </summary>
    [SerializeField] float movementTimeDecrease;



    public override void Apply(Modifiers modifiers)

    {

        // The lambda reads the field at call time, not when Apply runs.
        modifiers.Buildings.HuntersHall.Task.MovementTimeModifications.Add(

            Type,

            () => -movementTimeDecrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // Matches the collection that Apply writes to.
        yield return modifiers.Buildings.HuntersHall.Task.MovementTimeModifications;

    }

}
