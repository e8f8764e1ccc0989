/*
 * Holds the fixed integer changes that an interaction outcome (positive, neutral or negative)
 * makes to the social need, to the opinion of the other agent and to the opinion of that agent's
 * faction. These are plain serialized ints with no modification layer, so only the inspector or
 * saved data changes them.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Interactions.Effect
{
    [Serializable]
    public class AgentInteractionEffectBalancing
    {
        /// <summary>
        /// The defaults are +3, 0 and -1 for positive, neutral and negative outcomes, so the
        /// positive and negative effects are deliberately uneven here.
        /// </summary>
        [Header("Social Need")]
        [SerializeField]
        private int positiveInteractionNeedChange = 3;

        public int PositiveInteractionNeedChange => positiveInteractionNeedChange;

        [SerializeField]
        private int neutralInteractionNeedChange = 0;

        public int NeutralInteractionNeedChange => neutralInteractionNeedChange;

        [SerializeField]
        private int negativeInteractionNeedChange = -1;

        public int NegativeInteractionNeedChange => negativeInteractionNeedChange;

        /// <summary>
        /// Unlike the need values, the opinion defaults are symmetric: +1 for positive, -1 for
        /// negative and 0 for neutral.
        /// </summary>
        [Header("Agent Opinion")]
        [SerializeField]
        private int positiveInteractionAgentOpinionChange = 1;

        public int PositiveInteractionAgentOpinionChange => positiveInteractionAgentOpinionChange;

        [SerializeField]
        private int neutralInteractionAgentOpinionChange = 0;

        public int NeutralInteractionAgentOpinionChange => neutralInteractionAgentOpinionChange;

        [SerializeField]
        private int negativeInteractionAgentOpinionChange = -1;

        public int NegativeInteractionAgentOpinionChange => negativeInteractionAgentOpinionChange;

        /// <summary>
        /// Faction opinion uses the same symmetric +1, 0 and -1 defaults as agent opinion, and can
        /// be tuned independently of it.
        /// </summary>
        [Header("Faction Opinion")]
        [SerializeField]
        private int positiveInteractionFactionOpinionChange = 1;

        public int PositiveInteractionFactionOpinionChange => positiveInteractionFactionOpinionChange;

        [SerializeField]
        private int neutralInteractionFactionOpinionChange = 0;

        public int NeutralInteractionFactionOpinionChange => neutralInteractionFactionOpinionChange;

        [SerializeField]
        private int negativeInteractionFactionOpinionChange = -1;

        public int NegativeInteractionFactionOpinionChange => negativeInteractionFactionOpinionChange;
    }
}
