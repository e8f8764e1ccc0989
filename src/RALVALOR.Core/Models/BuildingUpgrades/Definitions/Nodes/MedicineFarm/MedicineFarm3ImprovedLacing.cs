/*
 * Defines a tier-3 medicine upgrade. Apply adds the same positive amount to the production outcome
 * modifications of the yellow, red and green medicine farm tasks. Each delegate is registered
 * under the same Type key in a different collection. GetModifications yields those three
 * collections in the same order.
 */
using System;

using System.Collections.Generic;

using RALVALOR.Core.Balancings;

using RALVALOR.Core.Models.Buildings;

using RALVALOR.Core.Models.Tiers;

using RALVALOR.Core.Modifications;



using UnityEngine;



namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.MedicineFarm;



[Serializable]

public class MedicineFarm3ImprovedLacing : BuildingUpgradeDefinition

{

    public MedicineFarm3ImprovedLacing() =>

        tier = TierId.Tier3;



    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.Medicine;

    public override BuildingUpgradeType Type => BuildingUpgradeType.MedicineFarm3ImprovedLacing;



    /// <summary>
    /// Defaults to 1, so each of the three farms receives a +1 contribution from this one field.
    /// </summary>
    [SerializeField] float productionOutcomeIncrease = 1f;



    public override void Apply(Modifiers modifiers)

    {

        // The key is the same in all three Adds, but the collections differ, so each farm gets its
        // own entry.
        modifiers.Buildings.YellowMedicineFarm.Task.ProductionOutcomeModifications.Add(

            Type,

            () => productionOutcomeIncrease

        );



        modifiers.Buildings.RedMedicineFarm.Task.ProductionOutcomeModifications.Add(

            Type,

            () => productionOutcomeIncrease

        );



        modifiers.Buildings.GreenMedicineFarm.Task.ProductionOutcomeModifications.Add(

            Type,

            () => productionOutcomeIncrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // These yields are in the same order as the Adds in Apply; keep the two lists matched when
        // adding or removing a farm.
        yield return modifiers.Buildings.YellowMedicineFarm.Task.ProductionOutcomeModifications;

        yield return modifiers.Buildings.RedMedicineFarm.Task.ProductionOutcomeModifications;

        yield return modifiers.Buildings.GreenMedicineFarm.Task.ProductionOutcomeModifications;

    }

}
