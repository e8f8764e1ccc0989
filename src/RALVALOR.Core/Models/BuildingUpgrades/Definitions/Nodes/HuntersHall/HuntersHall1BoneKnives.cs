/*
 * Defines a tier-one upgrade that adds a production outcome modifier, keyed by its own Type, to
 * the hunters hall task when applied, and reports that same modification collection through
 * GetModifications.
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

public class HuntersHall1BoneKnives : BuildingUpgradeDefinition

{

    public HuntersHall1BoneKnives() =>

        tier = TierId.Tier1;



    public override BuildingUpgradeType Type => BuildingUpgradeType.HuntersHall1BoneKnives;

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.HuntersHall;



    /// <summary>
    /// Defaults to 0.2; SerializeField lets Unity serialize this private value and override it.
    /// </summary>
    [SerializeField] float productionOutcomeIncrease = 0.2f;



    public override void Apply(Modifiers modifiers)

    {

        // The lambda reads the field each time it is evaluated rather than copying it now.
        modifiers.Buildings.HuntersHall.Task.ProductionOutcomeModifications.Add(

            Type,

            () => productionOutcomeIncrease

        );

    }



    /// <summary>
    /// Yields only the collection Apply writes to.
    /// </summary>
    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        yield return modifiers.Buildings.HuntersHall.Task.ProductionOutcomeModifications;

    }

}
