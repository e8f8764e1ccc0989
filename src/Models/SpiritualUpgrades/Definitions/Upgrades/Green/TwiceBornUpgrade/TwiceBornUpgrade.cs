/*
 * Marks the twice-born upgrade as active on the agent by enabling a flag under this upgrade's
 * type, and also exposes two read-only tuning values, a tick delay before rebirth and a spawn
 * radius measured from a fire, through public getters.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green.TwiceBornUpgrade
{
    [Serializable]
    public class TwiceBornUpgrade : SpiritualUpgradeDefinition
    {
        /// <summary>
        /// Defaults to 480 ticks unless overridden on the asset; other code reads it only through
        /// TicksUntilRebirth, since the field is private.
        /// </summary>
        [SerializeField]
        private int ticksUntilRebirth = 480;
        public int TicksUntilRebirth => ticksUntilRebirth;

        [SerializeField]
        private int distanceFromFireSpawnRadius = 8;

        public int DistanceFromFireSpawnRadius => distanceFromFireSpawnRadius;

        public override SpiritualUpgradeType Type => SpiritualUpgradeType.TwiceBorn;

        public override void Apply(Modifiers modifiers)
        {
            modifiers.Agent.SpiritualUpgrades.TwiceBornActiveModifications.Enable(Type);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.SpiritualUpgrades.TwiceBornActiveModifications;
        }
    }
}
