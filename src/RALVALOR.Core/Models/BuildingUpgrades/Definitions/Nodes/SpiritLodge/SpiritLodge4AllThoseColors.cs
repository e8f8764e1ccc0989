/*
 * Defines a spirit lodge upgrade with two effects on the ritual. It adds a negated value to the
 * medicine-consumption modifications and enables the use-all-medicines switch under its Type key.
 * GetModifications yields both collections in the same order.
 */
using System;

using System.Collections.Generic;

using RALVALOR.Core.Balancings;

using RALVALOR.Core.Models.Buildings;

using RALVALOR.Core.Models.Tiers;

using RALVALOR.Core.Modifications;



using UnityEngine;



namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.SpiritLodge;



[Serializable]

public class SpiritLodge4AllThoseColors : BuildingUpgradeDefinition

{

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.SpiritLodge;

    public override BuildingUpgradeType Type => BuildingUpgradeType.SpiritLodge4AllThoseColors;



    /// <summary>
    /// Defaults to 0.5, so the delegate contributes -0.5 to medicine consumption.
    /// </summary>
    [SerializeField] float ritualMedicineConsumptionEffectivenessDecrease = 0.5f;



    public override void Apply(Modifiers modifiers)

    {

        modifiers.Buildings.SpiritLodge.Ritual.MedicineConsumptionModifications.Add(

            Type,

            () => -ritualMedicineConsumptionEffectivenessDecrease

        );



        // Unlike the other effects, this one registers no delegate; Enable takes only the Type
        // key, so there is no value to tune.
        modifiers.Buildings.SpiritLodge.Ritual.UseAllMedicinesModifications.Enable(Type);

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // The order of these yields matches the two steps in Apply.
        yield return modifiers.Buildings.SpiritLodge.Ritual.MedicineConsumptionModifications;

        yield return modifiers.Buildings.SpiritLodge.Ritual.UseAllMedicinesModifications;

    }

}
