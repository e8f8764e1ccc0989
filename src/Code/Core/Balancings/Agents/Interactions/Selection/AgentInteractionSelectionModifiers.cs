/*
 * Holds the modifiable selection settings: a probability offset and a flag that can turn
 * interactions off. Both values are read through their modifications objects on every access.
 * Those objects are get-only properties set once at construction, so they cannot be replaced
 * afterwards.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Interactions.Selection
{
    [Serializable]
    public class AgentInteractionSelectionModifiers
    {

        #region ProbabilityOffset

        [SerializeField]
        private float probabilityOffset = 0f;

        [Multiplicative(ModificationEffectTrend.PositiveIsGood)]
        public float ProbabilityOffset => ProbabilityOffsetModifications.Calculate(probabilityOffset);

        public ISinglePropertyFloatModifications ProbabilityOffsetModifications { get; } = new SinglePropertyFloatModifications<AgentInteractionSelectionModifiers>(
            AgentAttributeType.InteractionSelectionProbability, nameof(ProbabilityOffset), m => m.ProbabilityOffset);

        #endregion

        #region NoInteractions

        /// <summary>
        /// Callers should read NoInteractions rather than this field. The property returns
        /// Calculate's result for this base value, which is false by default.
        /// </summary>
        [SerializeField]
        private bool noInteractions = false;

        [Enabling(ModificationEffectTrend.PositiveIsGood)]
        public bool NoInteractions => NoInteractionsModifications.Calculate(noInteractions);

        public IBoolModifications NoInteractionsModifications { get; } = new BoolModifications<AgentInteractionSelectionModifiers>(
            AgentAttributeType.InteractionSelectionNoInteractions, nameof(NoInteractions), m => m.NoInteractions);

        #endregion
    }
}
