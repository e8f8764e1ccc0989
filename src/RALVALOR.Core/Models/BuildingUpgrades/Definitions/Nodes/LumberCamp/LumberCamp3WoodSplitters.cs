/*
 * Defines a tier-3 lumber camp upgrade. Apply adds a positive contribution, keyed by its Type, to
 * the lumber camp task's production outcome modifications, and GetModifications yields that
 * collection.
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

public class LumberCamp3WoodSplitters : BuildingUpgradeDefinition

{

    public LumberCamp3WoodSplitters() =>

        tier = TierId.Tier3;



    public override BuildingUpgradeType Type => BuildingUpgradeType.LumberCamp3WoodSplitters;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.LumberCamp;



    /// <summary>
    /// Defaults to 1 and is contributed unchanged as +1.
    /// </summary>
    [SerializeField] float productionOutcomeIncrease = 1f;



    public override void Apply(Modifiers modifiers)

    {

        // LumberCamp4CopperSaws adds to this same collection, but it registers under its own,
        // different Type key.
        modifiers.Buildings.LumberCamp.Task.ProductionOutcomeModifications.Add(

            Type,

            () => productionOutcomeIncrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // This is the same collection that Apply targets.
        yield return modifiers.Buildings.LumberCamp.Task.ProductionOutcomeModifications;

    }

}
