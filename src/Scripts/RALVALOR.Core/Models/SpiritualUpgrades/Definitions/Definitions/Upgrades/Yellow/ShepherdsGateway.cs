/*
 * Unlocks the Shepherd's Gateway building by enabling its unlock flag under this upgrade's type.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Yellow
{
    [Serializable]
    public class ShepherdsGateway : SpiritualUpgradeDefinition
    {
        public override SpiritualUpgradeType Type => SpiritualUpgradeType.ShepherdsGateway;
        public override void Apply(Modifiers modifiers)
        {
            // An on/off switch keyed by the type, with no amount attached.
            modifiers.Buildings.ShepherdsGateway.IsUnlockedModifications.Enable(Type);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.ShepherdsGateway.IsUnlockedModifications;
        }
    }
}
