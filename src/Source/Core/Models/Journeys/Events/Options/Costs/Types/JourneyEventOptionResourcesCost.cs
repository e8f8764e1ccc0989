/*
 * Inspector-configured cost of one resource type and amount; ToResult copies both into a result,
 * which keeps them when it is turned into its DTO.
 */
using System;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Costs.Types
{
    [Serializable]
    [SerializeReferenceEditor.Scripts.SRNameAttribute("Resources")]
    public class JourneyEventOptionResourcesCost : IJourneyEventOptionCost
    {
        [SerializeField]
        private ResourceType type;
        [SerializeField]
        private int amount;

        public IJourneyEventOptionCostResult ToResult()
        {
            return new JourneyEventOptionResourcesCostResult(type, amount);
        }
    }
}
