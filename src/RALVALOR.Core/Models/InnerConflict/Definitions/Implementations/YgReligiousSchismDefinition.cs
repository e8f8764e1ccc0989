/*
 * Defines the religious schism between GreenFaith and YellowFaith. The conflict progresses only
 * while both faiths have each chosen enough spiritual upgrades and both factions reach a minimum
 * size. The thresholds are set in the inspector.
 */
using System;
using RALVALOR.Core.Models.Factions;
using UnityEngine;

namespace RALVALOR.Core.Models.InnerConflict.Definitions.Implementations
{
    [Serializable]
    public class YgReligiousSchismDefinition : ConflictDefinition
    {
        [Header("Conditions")]
        [SerializeField] private int minFactionSize = 10;
        [SerializeField] private int minSpiritualUpgrades = 3;

        public override bool ShouldProgress(IInnerConflictEnvironment environment)
        {
            var yellowSpiritualUpgrades = environment.YellowSpiritualUpgradeCount;
            var greenSpiritualUpgrades = environment.GreenSpiritualUpgradeCount;
            var greenFaction = environment.GetFaction(FactionType.GreenFaith);
            var yellowFaction = environment.GetFaction(FactionType.YellowFaith);

            var hasEnoughYellowSpiritualUpgrades = yellowSpiritualUpgrades >= minSpiritualUpgrades;
            var hasEnoughGreenSpiritualUpgrades = greenSpiritualUpgrades >= minSpiritualUpgrades;
            var isGreenFactionBigEnough = greenFaction.Size >= minFactionSize;
            var isYellowFactionBigEnough = yellowFaction.Size >= minFactionSize;
            // All four conditions must hold. With the defaults, yellow 3 upgrades, green 4
            // upgrades, green size 10 and yellow size 9 gives false, because yellow is one member
            // short.
            return hasEnoughYellowSpiritualUpgrades && hasEnoughGreenSpiritualUpgrades && isGreenFactionBigEnough && isYellowFactionBigEnough;
        }

        public override InnerConflictType Type => InnerConflictType.YgReligiousSchism;
    }
}
