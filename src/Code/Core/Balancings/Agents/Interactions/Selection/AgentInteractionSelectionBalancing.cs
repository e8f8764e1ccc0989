/*
 * Holds how often and how likely agents try to interact: a tick interval, a radius, a base
 * probability of .5 and two seven-entry offset tables. The social need and extraversion tables are
 * mirror images. The first falls from .15 to -.15 and the second rises across the same values,
 * each with 0 in the middle entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Interactions.Selection
{
    [Serializable]
    public class AgentInteractionSelectionBalancing
    {
        [SerializeField]
        private int ticksBetweenInteractions = 10;

        public int TicksBetweenInteractions => ticksBetweenInteractions;

        [SerializeField]
        private int interactionRadius = 2;

        public int InteractionRadius => interactionRadius;

        [SerializeField]
        private float interactionProbability = .5f;

        public float InteractionProbability => interactionProbability;

        [SerializeField]
        private List<float> socialNeedProbabilityOffset = new List<float>
        {
            .15f,
            .1f,
            .05f,
            0f,
            -.05f,
            -.1f,
            -.15f,
        };

        public List<float> SocialNeedProbabilityOffset => socialNeedProbabilityOffset;

        [SerializeField]
        private List<float> extraversionProbabilityOffset = new List<float>
        {
            -.15f,
            -.1f,
            -.05f,
            0f,
            .05f,
            .1f,
            .15f,
        };

        public List<float> ExtraversionProbabilityOffset => extraversionProbabilityOffset;
    }
}
