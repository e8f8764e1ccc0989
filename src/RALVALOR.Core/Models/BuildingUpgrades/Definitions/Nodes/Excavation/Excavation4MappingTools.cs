/*
 * Defines an excavation upgrade that adds a contribution, keyed by its Type, to the excavation
 * task's production outcome modifications. GetModifications reports that collection, and the tier
 * is left to the base class.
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

public class Excavation4MappingTools : BuildingUpgradeDefinition

{

    public override BuildingUpgradeType Type => BuildingUpgradeType.Excavation4MappingTools;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.Excavation;



    /// <summary>
    /// Although the name says "multiplier", Apply adds the value as it is to the same kind of
    /// collection that other upgrades feed additive amounts into; the default 1 contributes +1.
    /// </summary>
    [SerializeField] float relicProductionMultiplier = 1f;



    public override void Apply(Modifiers modifiers)

    {

        modifiers.Buildings.Excavation.Task.ProductionOutcomeModifications.Add(

            Type,

            () => relicProductionMultiplier

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // Matches the collection that Apply writes to.
        yield return modifiers.Buildings.Excavation.Task.ProductionOutcomeModifications;

    }

}
