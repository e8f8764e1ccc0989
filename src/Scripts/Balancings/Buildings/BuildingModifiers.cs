/*
 * An abstract base for per-building-type modifier settings: serialized offsets, a storage
 * multiplier and three flags. Each is exposed through a property that passes the stored value to a
 * modifications object. Unlike the all-building classes, these objects are built in the
 * constructor, because each needs the BuildingType that the subclass supplies. Two subclasses with
 * different types therefore produce entries for different buildings under the same
 * ModifierCategoryId. The constructor must finish before any computed property is read, since
 * every getter dereferences one of these objects.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;
using Enum = System.Enum;

namespace RALVALOR.Core.Balancings.Buildings
{
    [Serializable]
    public abstract class BuildingModifiers
    {
        [UnityEngine.SerializeField]
        private int numberOfAssignableAgentsOffset;
        
        [UnityEngine.SerializeField]
        private int numberOfSecondaryAssignableOffset;

        [UnityEngine.SerializeField]
        private int areaRadiusOffset;

        /// <summary>
        /// Stored as an int but read through float modifications; Calculate receives it by implicit
        /// int-to-float conversion, so the default 1 becomes 1f and no fractional base value can be
        /// stored here.
        /// </summary>
        [UnityEngine.SerializeField]
        private int localStorageCapacityMultiplier = 1;
        
        /// <summary>
        /// This flag and the two below default to false, so by base value a building is neither
        /// disabled, unlocked nor exempt from act requirements.
        /// </summary>
        [UnityEngine.SerializeField]
        private bool disabled;

        [UnityEngine.SerializeField]
        private bool unlocked;

        [UnityEngine.SerializeField]
        private bool ignoresActRequirements;

        /// <summary>
        /// Protected, so only subclasses construct it; buildingType goes into every modifications
        /// object and is not kept as a field on this instance.
        /// </summary>
        protected BuildingModifiers(BuildingType buildingType)
        {
            NumberOfAssignableAgentsModifications = new SinglePropertyIntModifications<BuildingModifiers>(
                ModifierCategoryId.Workers,
                buildingType,
                nameof(NumberOfAssignableAgentsOffset),
                m => m.NumberOfAssignableAgentsOffset
            );

            AreaRadiusModifications = new SinglePropertyIntModifications<BuildingModifiers>(
                ModifierCategoryId.AreaRadius,
                buildingType,
                nameof(AreaRadiusOffset),
                m => m.AreaRadiusOffset
            );

            LocalStorageCapacityModifications = new SinglePropertyFloatModifications<BuildingModifiers>(
                ModifierCategoryId.LocalStorageCapacity,
                buildingType,
                nameof(LocalStorageCapacityMultiplier),
                m => m.LocalStorageCapacityMultiplier
            );

            IsDisabledModifications = new BoolModifications<BuildingModifiers>(
                ModifierCategoryId.BuildingDisabled,
                buildingType,
                nameof(IsDisabled),
                m => m.IsDisabled
            );

            IsUnlockedModifications = new BoolModifications<BuildingModifiers>(
                ModifierCategoryId.BuildingUnlocked,
                buildingType,
                nameof(IsUnlocked),
                m => m.IsUnlocked
            );
            
            NumberOfSecondaryAssignableModifications = new SinglePropertyIntModifications<BuildingModifiers>(
                ModifierCategoryId.SecondaryWorkers,
                buildingType,
                nameof(NumberOfSecondaryAssignableOffset),
                m => m.NumberOfSecondaryAssignableOffset
            );
            
            IgnoresActRequirementsModifications = new BoolModifications<BuildingModifiers>(
                ModifierCategoryId.BuildingIgnoresActRequirements,
                buildingType,
                nameof(IgnoresActRequirements),
                m => m.IgnoresActRequirements
            );
        }

        /// <summary>
        /// Get-only and assigned once in the constructor, so each instance keeps the same seven
        /// modifications objects for its lifetime.
        /// </summary>
        public ISinglePropertyIntModifications NumberOfAssignableAgentsModifications { get; }
        public ISinglePropertyIntModifications NumberOfSecondaryAssignableModifications { get; }
        public ISinglePropertyIntModifications AreaRadiusModifications { get; }
        public ISinglePropertyFloatModifications LocalStorageCapacityModifications { get; }
        public IBoolModifications IsDisabledModifications { get; }
        public IBoolModifications IsUnlockedModifications { get; }
        public IBoolModifications IgnoresActRequirementsModifications { get; }
        
        /// <summary>
        /// The three int offsets default to 0, so with no modifications the additive adjustment
        /// they contribute is zero.
        /// </summary>
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int NumberOfAssignableAgentsOffset => NumberOfAssignableAgentsModifications.Calculate(numberOfAssignableAgentsOffset);
        
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int NumberOfSecondaryAssignableOffset => NumberOfSecondaryAssignableModifications.Calculate(numberOfSecondaryAssignableOffset);

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int AreaRadiusOffset => AreaRadiusModifications.Calculate(areaRadiusOffset);

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float LocalStorageCapacityMultiplier => LocalStorageCapacityModifications.Calculate(localStorageCapacityMultiplier);

        /// <summary>
        /// Tagged AlwaysBad, unlike IsUnlocked and IgnoresActRequirements below, which are
        /// AlwaysGood; this marks enabling this flag as unfavorable.
        /// </summary>
        [Enabling(ModificationEffectTrend.AlwaysBad)]
        public bool IsDisabled => IsDisabledModifications.Calculate(disabled);
        
        [Enabling(ModificationEffectTrend.AlwaysGood)]
        public bool IsUnlocked => IsUnlockedModifications.Calculate(unlocked);
        
        [Enabling(ModificationEffectTrend.AlwaysGood)]
        public bool IgnoresActRequirements => IgnoresActRequirementsModifications.Calculate(ignoresActRequirements);
    }
}
