/*
 * Defines a tier-1 medicine upgrade. Apply adds the same negated amount to the production-time
 * modifications of the yellow, red and green medicine farm tasks. It makes three separate
 * delegates, one per farm, all under the same Type key. GetModifications yields the three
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

public class MedicineFarm1QuickGrowth : BuildingUpgradeDefinition

{

    public MedicineFarm1QuickGrowth() =>

        tier = TierId.Tier1;



    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.Medicine;

    public override BuildingUpgradeType Type => BuildingUpgradeType.MedicineFarm1QuickGrowth;



    /// <summary>
    /// This one field drives all three farms. A stored 0.2 gives -0.2 to each farm, and if nothing
    /// sets the field, each contribution is zero.
    /// </summary>
    [SerializeField] float productionTimeDecrease;



    public override void Apply(Modifiers modifiers)

    {

        // Each Add creates its own lambda, but all three read this same field, so a change to the
        // field shows up on every farm.
        modifiers.Buildings.YellowMedicineFarm.Task.ProductionTimeModifications.Add(

            Type,

            () => -productionTimeDecrease

        );



        modifiers.Buildings.RedMedicineFarm.Task.ProductionTimeModifications.Add(

            Type,

            () => -productionTimeDecrease

        );



        modifiers.Buildings.GreenMedicineFarm.Task.ProductionTimeModifications.Add(

            Type,

            () => -productionTimeDecrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // These three yields mirror the three Adds; if Apply targets another farm, add a matching
        // yield here too.
        yield return modifiers.Buildings.YellowMedicineFarm.Task.ProductionTimeModifications;

        yield return modifiers.Buildings.RedMedicineFarm.Task.ProductionTimeModifications;

        yield return modifiers.Buildings.GreenMedicineFarm.Task.ProductionTimeModifications;

    }

}
