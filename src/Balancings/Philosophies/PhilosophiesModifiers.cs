/*
 * Groups the modifiable multipliers for philosophies: two axis-level strength multipliers, one
 * shared AllPhilosophiesModifiers and one PhilosophyModifiers for each of the four philosophy
 * types, looked up through GetModifiersFor. Every public multiplier is computed on read by passing
 * its serialized base value to a modifications object. The per-philosophy objects register under
 * the same category ids as one another but each carries its own philosophy type. That is why
 * PhilosophyModifiers builds its modifications in a constructor instead of in field initializers.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Tribe;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Balancings.Philosophies
{
    [System.Serializable]
    public class PhilosophiesModifiers
    {
        [Header("Axes")]
        [SerializeField] private float dominantAxisEffectStrengthMultiplier;
        [SerializeField] private float secondaryAxisEffectStrengthMultiplier;

        [Header("Individual Philosophies")]
        [SerializeField] private AllPhilosophiesModifiers all = new();
        [SerializeField] private PhilosophyModifiers freedom = new(PhilosophyType.Freedom);
        [SerializeField] private PhilosophyModifiers protection = new(PhilosophyType.Protection);
        [SerializeField] private PhilosophyModifiers improvement = new(PhilosophyType.Improvement);
        [SerializeField] private PhilosophyModifiers control = new(PhilosophyType.Control);
        
        public PhilosophyModifiers GetModifiersFor(PhilosophyType philosophyType)
        {
            // Maps each of the four named types to its own field. Any other value, such as an
            // undefined integer cast to PhilosophyType, throws ArgumentOutOfRangeException instead
            // of returning null.
            return philosophyType switch
            {
                PhilosophyType.Freedom => freedom,
                PhilosophyType.Protection => protection,
                PhilosophyType.Improvement => improvement,
                PhilosophyType.Control => control,
                _ => throw new ArgumentOutOfRangeException(nameof(philosophyType), philosophyType, null)
            };
        }

        public AllPhilosophiesModifiers All => all;

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float DominantAxisEffectStrengthMultiplier => DominantAxisEffectStrengthMultiplierModifications.Calculate(dominantAxisEffectStrengthMultiplier);
        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float SecondaryAxisEffectStrengthMultiplier => SecondaryAxisEffectStrengthMultiplierModifications.Calculate(secondaryAxisEffectStrengthMultiplier);
        
        public ISinglePropertyFloatModifications DominantAxisEffectStrengthMultiplierModifications { get; } = 
            new SinglePropertyFloatModifications<PhilosophiesModifiers>(
            ModifierCategoryId.DominantPhilosophyAxisEffectStrength,
            nameof(DominantAxisEffectStrengthMultiplier), 
            m => m.DominantAxisEffectStrengthMultiplier);
        public ISinglePropertyFloatModifications SecondaryAxisEffectStrengthMultiplierModifications { get; } = 
            new SinglePropertyFloatModifications<PhilosophiesModifiers>(
            ModifierCategoryId.SecondaryPhilosophyAxisEffectStrength,
            nameof(SecondaryAxisEffectStrengthMultiplier), 
            m => m.SecondaryAxisEffectStrengthMultiplier);
    }

    /// <summary>
    /// Holds a pair of effect strength multipliers for one philosophy, each tagged with the
    /// philosophy type passed to the constructor.
    /// </summary>
    [System.Serializable]
    public class PhilosophyModifiers
    {
        [SerializeField] private float effectStrengthMultiplier = 1f;
        /// <summary>
        /// Has no initializer, so this base starts at 0 while effectStrengthMultiplier starts at 1.
        /// </summary>
        [SerializeField] private float effectStrengthMultiplierPerNegativeTolerance;

        /// <summary>
        /// The modifications are built here rather than in initializers because they need the
        /// philosophyType argument.
        /// </summary>
        public PhilosophyModifiers(PhilosophyType philosophyType)
        {
            EffectStrengthMultiplierModifications = 
                new SinglePropertyFloatModifications<PhilosophyModifiers>(
                    ModifierCategoryId.PhilosophyEffectStrength, 
                philosophyType,
                nameof(EffectStrengthMultiplier), 
                m => m.EffectStrengthMultiplier);

            EffectStrengthMultiplierPerNegativeToleranceModifications =
                new SinglePropertyFloatModifications<PhilosophyModifiers>(
                    ModifierCategoryId.PhilosophyEffectStrengthPerNegativeTolerance,
                    philosophyType,
                    nameof(EffectStrengthMultiplierPerNegativeTolerance), 
                    m => m.EffectStrengthMultiplierPerNegativeTolerance);
        }

        /// <summary>
        /// Both properties are get-only and assigned once in the constructor, so each instance
        /// keeps the same modifications objects.
        /// </summary>
        public ISinglePropertyFloatModifications EffectStrengthMultiplierModifications { get; }
        public ISinglePropertyFloatModifications EffectStrengthMultiplierPerNegativeToleranceModifications { get; }

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float EffectStrengthMultiplier => EffectStrengthMultiplierModifications.Calculate(effectStrengthMultiplier);
        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float EffectStrengthMultiplierPerNegativeTolerance => EffectStrengthMultiplierPerNegativeToleranceModifications.Calculate(effectStrengthMultiplierPerNegativeTolerance);
    }
}
