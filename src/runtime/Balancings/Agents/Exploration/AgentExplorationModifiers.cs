using System;
using System.Linq.Expressions;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Exploration
{
    [Serializable]
    public class AgentExplorationModifiers
    {
        [SerializeField]
        private int exploreRadiusOffset = 0;

        /// <summary>
        /// Determines how large the radius is for this agent to exploring for ressources (distance to tribe).
        /// </summary>
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int ExploreRadiusOffset => ExploreRadiusModifications.Calculate(exploreRadiusOffset);

        public ISinglePropertyIntModifications ExploreRadiusModifications =
            new SinglePropertyIntModifications<AgentExplorationModifiers>(AgentAttributeType.ExploreRadius,
                nameof(ExploreRadiusOffset),
                m => m.ExploreRadiusOffset);
    }
}
