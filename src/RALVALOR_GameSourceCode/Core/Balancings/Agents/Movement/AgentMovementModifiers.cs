/*
 * Holds agent movement modifiers: a general movement-time multiplier, a dark-tile movement-time
 * multiplier and a chance to satisfy the food need while moving. Each value property returns its
 * modifications object's Calculate result for the serialized base. Those objects are get-only
 * properties, so they stay fixed after construction.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Movement
{
    [Serializable]
    public class AgentMovementModifiers
    {

        #region Movement Time

        public ISinglePropertyFloatModifications MovementTimeModifications { get; } = new SinglePropertyFloatModifications<AgentMovementModifiers>(
            AgentAttributeType.MovementTime, nameof(MovementTimeMultiplier), m => m.MovementTimeMultiplier);

        [SerializeField]
        private float movementTimeMultiplier = 1f;

        /// <summary>
        /// This is marked NegativeIsGood, unlike the food chance below, which is marked
        /// PositiveIsGood.
        /// </summary>
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float MovementTimeMultiplier => MovementTimeModifications.Calculate(movementTimeMultiplier);

        #endregion

        #region Dark tile movement time

        public ISinglePropertyFloatModifications DarkTileMovementTimeModifications { get; } = new SinglePropertyFloatModifications<AgentMovementModifiers>(
            AgentAttributeType.DarkTileMovementTime, nameof(DarkTileMovementTimeMultiplier), m => m.DarkTileMovementTimeMultiplier);

        [SerializeField]
        private float darkTileMovementTimeMultiplier = 1f;

        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float DarkTileMovementTimeMultiplier => DarkTileMovementTimeModifications.Calculate(darkTileMovementTimeMultiplier);

        #endregion

        #region ChanceToSatisfyFoodNeedOnMovement

        /// <summary>
        /// The modifications property, the value property and the serialized field use three
        /// different names. Only the field name links saved Unity data, and nameof keeps the
        /// registered name in step with the value property.
        /// </summary>
        public ISinglePropertyFloatModifications FoodNeedSatisfactionOnMovementChanceModifiers { get; } = new SinglePropertyFloatModifications<AgentMovementModifiers>(
                AgentAttributeType.FoodNeedSatisfactionOnMovementChance, nameof(FoodNeedSatisfactionOnMovementChance), m => m.FoodNeedSatisfactionOnMovementChance);

        /// <summary>
        /// The base chance is 0, so the value property returns only what Calculate produces from 0.
        /// </summary>
        [SerializeField]
        private float chanceToSatisfyFoodNeedOnMovement = 0f;

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float FoodNeedSatisfactionOnMovementChance => FoodNeedSatisfactionOnMovementChanceModifiers.Calculate(chanceToSatisfyFoodNeedOnMovement);

        #endregion

    }
}
