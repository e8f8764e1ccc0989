/*
 * Modifiers for the green tree, passing the green progress cost and relic cost attribute types to
 * the shared base constructor.
 */
using System;
using RALVALOR.Core.Models.Tribe;

namespace RALVALOR.Core.Balancings.SpiritualUpgrades.Trees
{
    [Serializable]
    public class GreenSpiritualUpgradeTreeModifiers : SpiritualUpgradeTreeModifiers
    {
        public GreenSpiritualUpgradeTreeModifiers() : base(
            TribeAttributeType.GreenSpiritualUpgradeTreeProgressCost,
            TribeAttributeType.GreenSpiritualUpgradeTreeRelicCost)
        {
        }
    }
}
