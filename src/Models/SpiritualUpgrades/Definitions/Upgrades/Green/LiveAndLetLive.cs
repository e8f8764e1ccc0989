/*
 * Raises tolerance by a serialized offset and enables the rule that tolerance cannot become
 * negative, both keyed by this upgrade's type; GetModifications lists the flag collection first,
 * then the offset collection, matching Apply.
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
    public class LiveAndLetLive : SpiritualUpgradeDefinition
    {
        /// <summary>
        /// Defaults to 3 unless the asset stores another value; the lambda reads it on each
        /// evaluation rather than capturing it once.
        /// </summary>
        [SerializeField] private int toleranceOffset = 3;
        public override SpiritualUpgradeType Type => SpiritualUpgradeType.LiveAndLetLive;

        public override void Apply(Modifiers modifiers)
        {
            modifiers.Tolerance.CannotBecomeNegativeModifications.Enable(Type);
            modifiers.Tolerance.ToleranceOffsetModifications.Add(Type, () => toleranceOffset);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Tolerance.CannotBecomeNegativeModifications;
            yield return modifiers.Tolerance.ToleranceOffsetModifications;
        }
    }
}
