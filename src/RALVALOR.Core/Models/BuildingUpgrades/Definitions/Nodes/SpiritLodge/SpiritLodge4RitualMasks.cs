/*
 * Defines a spirit lodge upgrade. Apply adds a positive contribution, keyed by its Type, to the
 * ritual's spiritual-need satisfaction modifications, and GetModifications yields that collection.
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

public class SpiritLodge4RitualMasks : BuildingUpgradeDefinition

{

    public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.SpiritLodge;

    public override BuildingUpgradeType Type => BuildingUpgradeType.SpiritLodge4RitualMasks;



    /// <summary>
    /// Defaults to 0.5 and is contributed as +0.5.
    /// </summary>
    [SerializeField] float spiritualNeedOffsetPerRitualIncrease = 0.5f;



    public override void Apply(Modifiers modifiers)

    {

        // The lambda reads the field at call time, so a changed serialized value takes effect
        // without calling Apply again.
        modifiers.Buildings.SpiritLodge.Ritual.SpiritualNeedSatisfactionModifications.Add(

            Type,

            () => spiritualNeedOffsetPerRitualIncrease

        );

    }



    public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)

    {

        // Matches the single collection that Apply writes to.
        yield return modifiers.Buildings.SpiritLodge.Ritual.SpiritualNeedSatisfactionModifications;

    }

}
