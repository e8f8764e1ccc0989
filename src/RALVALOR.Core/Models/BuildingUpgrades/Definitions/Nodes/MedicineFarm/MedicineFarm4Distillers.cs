/*
 * Defines a medicine upgrade that targets one shared AllMedicineFarms collection instead of each
 * farm separately. Apply adds a positive daily-consumption contribution under its Type key, and
 * the tier is left to the base class.
 */
using System;

using System.Collections.Generic;

using RALVALOR.Core.Balancings;

using RALVALOR.Core.Models.Buildings;

using RALVALOR.Core.Modifications;



using UnityEngine;



namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.MedicineFarm;



[Serializable]

public class MedicineFarm4Distillers : BuildingUpgradeDefinition

{

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.Medicine;

    public override BuildingUpgradeType Type => BuildingUpgradeType.MedicineFarm4Distillers;



    /// <summary>
    /// Defaults to 0.3 and is contributed unnegated as +0.3.
    /// </summary>
    [SerializeField] float dailyConsumptionBenefitIncrease = 0.3f;



    public override void Apply(Modifiers modifiers)

    {

        modifiers.Buildings.AllMedicineFarms.DailyConsumptionModifications.Add(

            Type,

            () => dailyConsumptionBenefitIncrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // This single collection is the only one that Apply writes to.
        yield return modifiers.Buildings.AllMedicineFarms.DailyConsumptionModifications;

    }



}
