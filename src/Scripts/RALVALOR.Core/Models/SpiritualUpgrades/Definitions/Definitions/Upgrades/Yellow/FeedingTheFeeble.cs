/*
 * Enables a flag on the spirit lodge ritual, identified by its name as making attendance of the
 * yellow medicine ritual reduce hunger; the upgrade has no tunable value.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Yellow
{
    [Serializable]
    public class FeedingTheFeeble : SpiritualUpgradeDefinition
    {
        public override SpiritualUpgradeType Type => SpiritualUpgradeType.FeedingTheFeeble;

        public override void Apply(Modifiers modifiers)
        {
            // Enable takes only the key, so this is an on/off switch rather than an amount.
            modifiers.Buildings.SpiritLodge.Ritual.AttendingYellowMedicineRitualReducesHungerModifications.Enable(Type);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.SpiritLodge.Ritual.AttendingYellowMedicineRitualReducesHungerModifications;
        }
    }
}
