/*
 * Modifiers for the red tree, passing the red progress cost and relic cost attribute types to the
 * shared base constructor.
 */
using System;
using RALVALOR.Core.Models.Tribe;

namespace RALVALOR.Core.Balancings.SpiritualUpgrades.Trees
{
    [Serializable]
    public class RedSpiritualUpgradeTreeModifiers : SpiritualUpgradeTreeModifiers
    {
        public RedSpiritualUpgradeTreeModifiers() : base(
            TribeAttributeType.RedSpiritualUpgradeTreeProgressCost,
            TribeAttributeType.RedSpiritualUpgradeTreeRelicCost) 
        {
        }
    }
}
