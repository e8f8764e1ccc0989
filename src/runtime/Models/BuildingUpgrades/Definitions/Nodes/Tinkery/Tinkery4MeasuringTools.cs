/*
 * Tinkery-category node whose effect is on the building upgrades modifiers rather than on any
 * building: it lowers the research points cost multiplier of building upgrades.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.Tinkery
{
    [System.Serializable]
    public class Tinkery4MeasuringTools : BuildingUpgradeDefinition
    {
        /// <summary>
        /// The enum member is named Tinker4MeasuringTools, so keys built from the type use that
        /// name, for example types.Tinker4MeasuringTools.name.
        /// </summary>
        public override BuildingUpgradeType Type => BuildingUpgradeType.Tinker4MeasuringTools;

        public override BuildingUpgradeCategory Category => BuildingUpgradeCategory.Tinkery;

        /// <summary>
        /// Negated in Apply, so the 0.15 default is registered as -0.15.
        /// </summary>
        [SerializeField]
        private float allBuildingsUpgradeResearchPointsCostReduction = 0.15f;

        /// <summary>
        /// No constructor sets a tier, so this node keeps the base Tier1.
        /// </summary>
        public override void Apply(Modifiers modifiers)
        {
            modifiers.BuildingUpgrades.ResearchPointsCostsMultiplierModifications.Add(Type, () =>
                -allBuildingsUpgradeResearchPointsCostReduction);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.BuildingUpgrades.ResearchPointsCostsMultiplierModifications;
        }
    }
}
