/*
 * Enables the flag that shows additional group-joining events in the message system, keyed by this
 * upgrade's type, and reports that flag collection from GetModifications; there are no serialized
 * parameters.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green
{
    [Serializable]
    public class GuidingTheWay : SpiritualUpgradeDefinition
    {
        public override SpiritualUpgradeType Type => SpiritualUpgradeType.GuidingTheWay;

        public override void Apply(Modifiers modifiers)
        {
            // Only the type key is passed here; unlike Add, no value delegate is registered.
            modifiers.Messages.Events.GroupJoiningEvents.ShowAdditionalGroupJoiningEventsModifications.Enable(Type);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Messages.Events.GroupJoiningEvents.ShowAdditionalGroupJoiningEventsModifications;
        }
    }
}
