/*
 * Defines an excavation upgrade that writes to the relics countable resource rather than to a
 * building. Apply adds a positive integer to the relic resource-count offset modifications under
 * its Type key, and GetModifications yields that collection.
 */
using System;

using System.Collections.Generic;

using RALVALOR.Core.Balancings;

using RALVALOR.Core.Models.Buildings;

using RALVALOR.Core.Models.Tiers;

using RALVALOR.Core.Modifications;



using UnityEngine;



namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.Excavation;



[Serializable]

public class Excavation3SupportBeams : BuildingUpgradeDefinition

{

    public override BuildingUpgradeType Type => BuildingUpgradeType.Excavation3SupportBeams;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.Excavation;



    /// <summary>
    /// Defaults to 2, so the delegate contributes +2.
    /// </summary>
    [SerializeField] int relicCountIncrease = 2;



    public override void Apply(Modifiers modifiers)

    {

        modifiers.CountableResources.Relics.ResourceCountOffsetModifications.Add(

            Type,

            () => relicCountIncrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // This path goes through CountableResources instead of Buildings, unlike the other
        // upgrades here.
        yield return modifiers.CountableResources.Relics.ResourceCountOffsetModifications;

    }

}
