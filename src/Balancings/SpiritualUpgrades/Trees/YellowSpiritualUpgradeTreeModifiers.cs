/*
 * Modifiers for the yellow tree, passing the yellow progress cost and relic cost attribute types
 * to the shared base constructor.
 */
using System;
using RALVALOR.Core.Models.Tribe;

namespace RALVALOR.Core.Balancings.SpiritualUpgrades.Trees
{
    [Serializable]
    public class YellowSpiritualUpgradeTreeModifiers : SpiritualUpgradeTreeModifiers
    {
        public YellowSpiritualUpgradeTreeModifiers() : base(
            TribeAttributeType.YellowSpiritualUpgradeTreeProgressCost,
            TribeAttributeType.YellowSpiritualUpgradeTreeRelicCost) 
        {
        }
    }
}
