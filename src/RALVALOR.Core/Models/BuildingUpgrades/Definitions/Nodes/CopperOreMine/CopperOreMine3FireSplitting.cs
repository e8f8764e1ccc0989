/*
 * Defines a copper upgrade that adds a positive contribution, keyed by its Type, to the copper ore
 * mine task's production outcome modifications. GetModifications yields that collection, and the
 * tier is left to the base class.
 */
using System;

using System.Collections.Generic;

using RALVALOR.Core.Balancings;

using RALVALOR.Core.Models.Buildings;

using RALVALOR.Core.Modifications;



using UnityEngine;



namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.CopperOreMine;



[Serializable]

public class CopperOreMine3FireSplitting : BuildingUpgradeDefinition

{

    public override BuildingUpgradeType Type => BuildingUpgradeType.CopperOreMine3FireSplitting;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.Copper;



    /// <summary>
    /// Defaults to 0.35 and is passed through unchanged as +0.35.
    /// </summary>
    [SerializeField] float productionOutcomeIncrease = 0.35f;



    public override void Apply(Modifiers modifiers)

    {

        modifiers.Buildings.CopperOreMine.Task.ProductionOutcomeModifications.Add(

            Type,

            () => productionOutcomeIncrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // Matches the collection that Apply writes to.
        yield return modifiers.Buildings.CopperOreMine.Task.ProductionOutcomeModifications;

    }

}
