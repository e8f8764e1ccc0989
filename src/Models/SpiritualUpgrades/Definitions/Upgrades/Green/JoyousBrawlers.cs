/*
 * Identifies the JoyousBrawlers upgrade by its type; Apply leaves modifiers untouched and
 * GetModifications returns an empty sequence, so choosing it registers no modification.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green
{
    [Serializable]
    public class JoyousBrawlers : SpiritualUpgradeDefinition
    {
        [SerializeField] private float riotProgressIncreaseMultiplier;
        [SerializeField] private float tribeDiscontentDecreaseOffset;
        [SerializeField] private float tribeDiscontentDecreaseDecay;
        public override SpiritualUpgradeType Type => SpiritualUpgradeType.JoyousBrawlers;

        public override void Apply(Modifiers modifiers)
        { 
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // yield break with no earlier yield makes the iterator produce zero items, never null.
            yield break;
        }
    }
}
