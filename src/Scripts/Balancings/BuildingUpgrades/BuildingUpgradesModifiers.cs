/*
 * Holds the serialized base values for building-upgrade cost multipliers and exposes each one
 * through a computed property that hands the stored value to its own float modifications object.
 * Each modifications object is created at field initialization with a TribeAttributeType key, the
 * name of the public property and a getter lambda. That lambda points back at the public computed
 * property, not at the private field. Reading any property calls Calculate afresh every time and
 * nothing is cached, so a result reflects whatever its modifications object holds at that moment.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Tribe;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.BuildingUpgrades
{
    /// <summary>
    /// Serializable, so Unity can store its private SerializeField values inside whatever object
    /// holds an instance.
    /// </summary>
    [Serializable]
    public class BuildingUpgradesModifiers
    {
        [UnityEngine.SerializeField]
        private float upgradeCostsMultiplier = 1f;

        [UnityEngine.SerializeField]
        private float researchPointsCostsMultiplier = 1f;

        [UnityEngine.SerializeField]
        private float copperCostsMultiplier = 1f;

        /// <summary>
        /// Has no initializer, so unlike the three multipliers above it starts at 0 rather than 1;
        /// the per-tier value below starts at 0 the same way.
        /// </summary>
        [UnityEngine.SerializeField]
        private float upgradeCostsMultiplierPerUnlockedCategory;
        
        [UnityEngine.SerializeField]
        private float upgradeCostsMultiplierPerUnlockedTier;
        
        /// <summary>
        /// Tagged NegativeIsGood, as are the other four cost properties here, marking a lower
        /// result as the favorable direction.
        /// </summary>
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float UpgradeCostsMultiplier => UpgradeCostsMultiplierModifications.Calculate(upgradeCostsMultiplier);

        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float ResearchPointsCostsMultiplier => ResearchPointsCostsMultiplierModifications.Calculate(researchPointsCostsMultiplier);

        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float CopperCostsMultiplier => CopperCostsMultiplierModifications.Calculate(copperCostsMultiplier);

        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float UpgradeCostsMultiplierPerUnlockedCategory => UpgradeCostsMultiplierPerUnlockedCategoryModifications.Calculate(upgradeCostsMultiplierPerUnlockedCategory);
        
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float UpgradeCostsMultiplierPerUnlockedTier => UpgradeCostsMultiplierPerUnlockedTierModifications.Calculate(upgradeCostsMultiplierPerUnlockedTier);

        /// <summary>
        /// Keyed to TribeAttributeType.BuildingUpgradesCosts; both the nameof and the lambda name
        /// the public property, so the entry identifies the computed value rather than the raw
        /// field.
        /// </summary>
        public ISinglePropertyFloatModifications UpgradeCostsMultiplierModifications { get; } = new SinglePropertyFloatModifications<BuildingUpgradesModifiers>(
            TribeAttributeType.BuildingUpgradesCosts,
            nameof(UpgradeCostsMultiplier),
            m => m.UpgradeCostsMultiplier
        );

        public ISinglePropertyFloatModifications ResearchPointsCostsMultiplierModifications { get; } = new SinglePropertyFloatModifications<BuildingUpgradesModifiers>(
            TribeAttributeType.BuildingUpgradesResearchPointsCost,
            nameof(ResearchPointsCostsMultiplier),
            m => m.ResearchPointsCostsMultiplier
        );

        public ISinglePropertyFloatModifications CopperCostsMultiplierModifications { get; } = new SinglePropertyFloatModifications<BuildingUpgradesModifiers>(
            TribeAttributeType.BuildingUpgradesCopperCost,
            nameof(CopperCostsMultiplier),
            m => m.CopperCostsMultiplier
        );

        /// <summary>
        /// Keyed to the CostsReductionPerUnlockedCategory attribute type, while the property it
        /// feeds is named as a multiplier; the per-tier entry below follows the same pairing.
        /// </summary>
        public ISinglePropertyFloatModifications UpgradeCostsMultiplierPerUnlockedCategoryModifications { get; } = new SinglePropertyFloatModifications<BuildingUpgradesModifiers>(
            TribeAttributeType.BuildingUpgradesCostsReductionPerUnlockedCategory,
            nameof(UpgradeCostsMultiplierPerUnlockedCategory),
            m => m.UpgradeCostsMultiplierPerUnlockedCategory
        );
        
        public ISinglePropertyFloatModifications UpgradeCostsMultiplierPerUnlockedTierModifications { get; } = new SinglePropertyFloatModifications<BuildingUpgradesModifiers>(
            TribeAttributeType.BuildingUpgradesCostsReductionPerUnlockedTier,
            nameof(UpgradeCostsMultiplierPerUnlockedTier),
            m => m.UpgradeCostsMultiplierPerUnlockedTier
        );
    }
}
