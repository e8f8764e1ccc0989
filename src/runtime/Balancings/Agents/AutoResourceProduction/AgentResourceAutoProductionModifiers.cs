/*
 * Keeps the agent auto-production modifier sets, keyed by resource type. Research points is the
 * only one; it is built with its own type and serialized by Unity.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.AutoResourceProduction
{
    [Serializable]
    public class AgentResourceAutoProductionModifiers
    {
        [SerializeField]
        private SingleAgentResourceAutoProductionModifiers researchPoints = new SingleAgentResourceAutoProductionModifiers(ResourceType.ResearchPoints);

        public IEnumerable<SingleAgentResourceAutoProductionModifiers> GetAll()
        {
            yield return researchPoints;
        }

        public SingleAgentResourceAutoProductionModifiers GetFor(ResourceType resourceType)
        {
            // Any type other than ResearchPoints throws ArgumentOutOfRangeException. A new
            // resource must be added both here and in GetAll.
            return resourceType switch
            {
                ResourceType.ResearchPoints => researchPoints,

                _ => throw new ArgumentOutOfRangeException(nameof(resourceType), resourceType, null)
            };
        }
    }
}
