/*
 * Holds the weights for choosing an interaction outcome. There are base weights for negative,
 * neutral and positive results. Each of four factors (agent opinion, faction opinion, personality
 * and tolerance) also gets a factor weight and a neutral addition. With the defaults, the neutral
 * base weight of 20 equals the negative and positive weights combined.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Interactions.Result
{
    [Serializable]
    public class AgentInteractionResultBalancing
    {
        [Header("Base Weights")]
        [SerializeField]
        private int negativeBaseWeight = 10;

        public int NegativeBaseWeight => negativeBaseWeight;

        [SerializeField]
        private int neutralBaseWeight = 20;

        public int NeutralBaseWeight => neutralBaseWeight;

        [SerializeField]
        private int positiveBaseWeight = 10;

        public int PositiveBaseWeight => positiveBaseWeight;

        /// <summary>
        /// This bare header only labels the group in the inspector. Unity draws both it and the
        /// Agent Opinion header above agentOpinionWeight.
        /// </summary>
        [Header("Individual Factors")]

        [Header("Agent Opinion")]
        [SerializeField]
        private int agentOpinionWeight = 50;

        public int AgentOpinionWeight => agentOpinionWeight;

        [SerializeField]
        private int agentOpinionNeutralWeightAddition = 10;

        public int AgentOpinionNeutralWeightAddition => agentOpinionNeutralWeightAddition;

        [Header("Faction Opinion")]
        [SerializeField]
        private int factionOpinionWeight = 50;

        public int FactionOpinionWeight => factionOpinionWeight;

        [SerializeField]
        private int factionOpinionNeutralWeightAddition = 10;

        public int FactionOpinionNeutralWeightAddition => factionOpinionNeutralWeightAddition;

        [Header("Personality")]
        [SerializeField]
        private int personalityWeight = 50;

        public int PersonalityWeight => personalityWeight;

        [SerializeField]
        private int personalityNeutralWeightAddition = 10;

        public int PersonalityNeutralWeightAddition => personalityNeutralWeightAddition;

        [Header("Tolerance")]
        [SerializeField]
        private List<float> toleranceBaseValues = new List<float> { -1f, -.5f, -.1f, 0f, .1f, .5f, 1f };

        public List<float> ToleranceBaseValues => toleranceBaseValues;

        [SerializeField]
        private int toleranceWeight = 50;

        public int ToleranceWeight => toleranceWeight;

        [SerializeField]
        private int toleranceNeutralWeightAddition = 10;

        public int ToleranceNeutralWeightAddition => toleranceNeutralWeightAddition;
    }
}
