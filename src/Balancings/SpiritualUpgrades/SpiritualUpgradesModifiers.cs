/*
 * Groups modifiable values for spiritual upgrades: one progress increment multiplier and a
 * modifiers object for each of the green, red and yellow trees, chosen through GetTreeModifiers.
 * The trees share the abstract SpiritualUpgradeTreeModifiers, whose constructor receives two tribe
 * attribute types from each subclass. So all three trees expose the same progress cost multiplier
 * and relic cost offset but register them under their own attributes. Values are computed on read
 * from serialized bases.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Balancings.SpiritualUpgrades.Trees;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Models.Tribe;
using UnityEngine;

namespace RALVALOR.Core.Balancings.SpiritualUpgrades
{
    [Serializable]
    public class SpiritualUpgradesModifiers
    {
        [SerializeField] private float incrementProgressMultiplier = 1f;
        
        [Header("Trees")]
        [SerializeField] private GreenSpiritualUpgradeTreeModifiers green = new();
        [SerializeField] private RedSpiritualUpgradeTreeModifiers red = new();
        [SerializeField] private YellowSpiritualUpgradeTreeModifiers yellow = new();
        
        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float IncrementProgressMultiplier => IncrementProgressMultiplierModifications.Calculate(incrementProgressMultiplier);
        public ISinglePropertyFloatModifications IncrementProgressMultiplierModifications { get; } = 
            new SinglePropertyFloatModifications<SpiritualUpgradesModifiers>(
            TribeAttributeType.SpiritualUpgradesIncrementProgress, 
            nameof(IncrementProgressMultiplier), 
            m => m.IncrementProgressMultiplier);
        
        public SpiritualUpgradeTreeModifiers GetTreeModifiers(SpiritualUpgradeTreeType treeType)
        {
            // Returns the shared base type. An undefined enum value throws
            // ArgumentOutOfRangeException.
            return treeType switch
            {
                SpiritualUpgradeTreeType.Green => green,
                SpiritualUpgradeTreeType.Red => red,
                SpiritualUpgradeTreeType.Yellow => yellow,
                _ => throw new ArgumentOutOfRangeException(nameof(treeType), treeType, null)
            };
        }
    }

    [Serializable]
    public abstract class SpiritualUpgradeTreeModifiers
    {
        [SerializeField] private float progressCostMultiplier = 1f;
        /// <summary>
        /// Defaults to 0 and is additive, unlike the multiplicative progress cost, which starts at
        /// 1.
        /// </summary>
        [SerializeField] private int relicCostOffset;
        
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float ProgressCostMultiplier => ProgressCostMultiplierModifications.Calculate(progressCostMultiplier);
        [Additive(ModificationEffectTrend.NegativeIsGood)]
        public int RelicCostOffset => RelicCostOffsetModifications.Calculate(relicCostOffset);
        
        public ISinglePropertyFloatModifications ProgressCostMultiplierModifications { get; }
        public ISinglePropertyIntModifications RelicCostOffsetModifications { get; }

        /// <summary>
        /// Reached only through subclass constructors, since the class is abstract and the
        /// constructor protected. The first argument feeds the progress cost multiplier and the
        /// second feeds the relic cost offset.
        /// </summary>
        protected SpiritualUpgradeTreeModifiers(TribeAttributeType progressOffsetAttributeType, TribeAttributeType relicCostOffsetAttributeType)
        {
            // Typed on the abstract base, so one selector serves all three trees.
            ProgressCostMultiplierModifications = new SinglePropertyFloatModifications<SpiritualUpgradeTreeModifiers>(
                progressOffsetAttributeType,
                nameof(ProgressCostMultiplier),
                m => m.ProgressCostMultiplier);
            RelicCostOffsetModifications = new SinglePropertyIntModifications<SpiritualUpgradeTreeModifiers>(
                relicCostOffsetAttributeType,
                nameof(RelicCostOffset),
                m => m.RelicCostOffset);
        }
    }
}
