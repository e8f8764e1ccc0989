/*
 * Keeps one serialized base multiplier for the effect strength of all philosophies. Each read of
 * EffectStrengthMultiplier passes that base through a modifications object registered under the
 * philosophy effect strength category with no philosophy type, so the value is recomputed on every
 * read rather than cached.
 */
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Models.Tribe;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Balancings.Philosophies
{
    [System.Serializable]
    public class AllPhilosophiesModifiers
    {
        [SerializeField] private float effectStrengthMultiplier = 1f;
        
        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float EffectStrengthMultiplier => EffectStrengthMultiplierModifications.Calculate(effectStrengthMultiplier);
        /// <summary>
        /// The selector lambda points at the computed property, not the raw serialized field.
        /// </summary>
        public ISinglePropertyFloatModifications EffectStrengthMultiplierModifications { get; } = 
            new SinglePropertyFloatModifications<AllPhilosophiesModifiers>(
            ModifierCategoryId.PhilosophyEffectStrength,
            nameof(EffectStrengthMultiplier), 
            m => m.EffectStrengthMultiplier);
    }
}
