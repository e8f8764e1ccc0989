/*
 * Serialized authoring data for one option of a journey event: a string id, the condition attached
 * to it, a polymorphic list of costs and its weighted outcome definitions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Models.Journeys.Events.Options.Conditions;
using RALVALOR.Core.Models.Journeys.Events.Options.Costs;
using RALVALOR.Core.Models.Journeys.Events.Options.Costs.LoseRandomJourneyItem;
using RALVALOR.Core.Models.Journeys.Events.Options.Costs.Types;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options
{
    [Serializable]
    public class JourneyEventOptionDefinition : IJourneyEventOptionDefinition
    {
        [SerializeField]
        private string id;

        [SerializeField]
        private JourneyEventOptionConditionId condition;

        /// <summary>
        /// SerializeReference lets one list hold different cost classes. The SR attribute limits
        /// the inspector's choices to resource costs and losing a random journey item.
        /// </summary>
        [SerializeReference]
        [SR(typeof(JourneyEventOptionResourcesCost), typeof(LoseRandomJourneyItemCost))]
        private List<IJourneyEventOptionCost> costs;

        [SerializeField]
        private List<JourneyEventOutcomeDefinition> outcomes;

        public string Id => id;
        public JourneyEventOptionConditionId Condition => condition;
        public List<IJourneyEventOptionCost> Costs => costs;
        /// <summary>
        /// Each read builds a new list cast to the interface, so changes to the returned list do
        /// not reach the serialized outcomes.
        /// </summary>
        public IList<IJourneyEventOutcomeDefinition> Outcomes => outcomes.Cast<IJourneyEventOutcomeDefinition>().ToList();
    }
}
