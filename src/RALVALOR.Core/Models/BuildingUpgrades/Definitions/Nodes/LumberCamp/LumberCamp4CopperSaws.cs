/*
 * Defines a tier-4 lumber camp upgrade. Apply adds a positive contribution, keyed by its Type, to
 * the same lumber camp task production outcome collection that LumberCamp3WoodSplitters uses, and
 * GetModifications yields that collection.
 */
using System;

using System.Collections.Generic;

using RALVALOR.Core.Balancings;

using RALVALOR.Core.Models.Buildings;

using RALVALOR.Core.Models.Tiers;

using RALVALOR.Core.Modifications;



using UnityEngine;



namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.LumberCamp;



[Serializable]

public class LumberCamp4CopperSaws : BuildingUpgradeDefinition

{

    public LumberCamp4CopperSaws() =>

        tier = TierId.Tier4;



    public override BuildingUpgradeType Type => BuildingUpgradeType.LumberCamp4CopperSaws;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.LumberCamp;



    /// <summary>
    /// Defaults to 0.8 and is contributed as +0.8.
    /// </summary>
    [SerializeField] float productionOutcomeIncrease = 0.8f;



    public override void Apply(Modifiers modifiers)

    {

        // The key is this upgrade's own Type, which keeps its entry distinct from the one
        // WoodSplitters adds.
        modifiers.Buildings.LumberCamp.Task.ProductionOutcomeModifications.Add(

            Type,

            () => productionOutcomeIncrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // Matches the collection that Apply writes to.
        yield return modifiers.Buildings.LumberCamp.Task.ProductionOutcomeModifications;

    }

}
