/*
 * Holds three chances for an agent to disappear: by default, from starvation and from sickness.
 * Each is a serialized base float passed through its own float modifications object on every read.
 * All three objects use the same attribute type, RandomDisappearingChance, and differ only in the
 * property name and selector they are given. Anything that matches by attribute type alone
 * therefore reaches all three.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Disappearing
{
    [Serializable]
    public class AgentDisappearingModifiers
    {
        #region Default
        
        [SerializeField]
        private float randomDefaultDisappearingChance;

        /// <summary>
        /// agent disappears at random without negative reason
        /// </summary>
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float RandomDefaultDisappearingChance => RandomDefaultDisappearingChanceModifications.Calculate(randomDefaultDisappearingChance);

        /// <summary>
        /// Get-only auto-property initialised once per instance; unlike the public fields in the
        /// behaviour modifiers, it cannot be replaced after construction.
        /// </summary>
        public ISinglePropertyFloatModifications RandomDefaultDisappearingChanceModifications { get; } =
            new SinglePropertyFloatModifications<AgentDisappearingModifiers>(AgentAttributeType.RandomDisappearingChance,
                nameof(RandomDefaultDisappearingChance),
                m => m.RandomDefaultDisappearingChance);

        #endregion

        #region Starvation

        [SerializeField]
        private float randomStarvationDisappearingChance;

        /// <summary>
        /// Agent disappears for starving
        /// </summary>
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float RandomStarvationDisappearingChance => RandomStarvationDisappearingChanceModifications.Calculate(randomStarvationDisappearingChance);

        /// <summary>
        /// Shares RandomDisappearingChance with the default and sickness chances; the nameof value
        /// is what tells them apart.
        /// </summary>
        public ISinglePropertyFloatModifications RandomStarvationDisappearingChanceModifications { get; } =
            new SinglePropertyFloatModifications<AgentDisappearingModifiers>(AgentAttributeType.RandomDisappearingChance,
                nameof(RandomStarvationDisappearingChance),
                m => m.RandomStarvationDisappearingChance);
        
        #endregion

        #region Sickness
        
        [SerializeField]
        private float randomSicknessDisappearingChance;

        /// <summary>
        /// Agent disappears for being sick
        /// </summary>
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float RandomSicknessDisappearingChance => RandomSicknessDisappearingChanceModifications.Calculate(randomSicknessDisappearingChance);

        /// <summary>
        /// Third user of RandomDisappearingChance; its name, RandomSicknessDisappearingChance,
        /// separates it from the other two.
        /// </summary>
        public ISinglePropertyFloatModifications RandomSicknessDisappearingChanceModifications { get; } =
            new SinglePropertyFloatModifications<AgentDisappearingModifiers>(AgentAttributeType.RandomDisappearingChance,
                nameof(RandomSicknessDisappearingChance),
                m => m.RandomSicknessDisappearingChance);

        #endregion
        
      
    }
}
