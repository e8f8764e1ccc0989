/*
 * Serialized authoring data for one outcome of an option: a string id, a weight and a polymorphic
 * list of effect definitions. JourneyEventOutcome turns each effect definition into a runtime
 * effect when the outcome is built.
 */
using System;
using System.Collections.Generic;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeDiscontent;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeFear;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeTravelTimeToNextSector;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ExplorerJoins;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.GetJourneyItem;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.GetResources;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.LoseResources;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.Needs;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.RandomExplorersDie;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes
{
    [Serializable]
    public class JourneyEventOutcomeDefinition : IJourneyEventOutcomeDefinition
    {
        [SerializeField]
        private string id;

        /// <summary>
        /// The weight only counts relative to sibling outcomes. JourneyEventOption divides it by
        /// their sum to show a probability and uses it for the random pick in Choose. For example,
        /// weights 2 and 6 give this outcome a 0.25 chance when its own weight is 2.
        /// </summary>
        [SerializeField]
        private int weight;

        /// <summary>
        /// SerializeReference stores each list entry as its own concrete class. The SR attribute
        /// limits the inspector's choices to these nine effect kinds, so a new effect type has to
        /// be listed here before it can be chosen there.
        /// </summary>
        [SerializeReference]
        [SR(new[] {
            typeof(GetResourcesEffect),
            typeof(LoseResourcesEffect),
            typeof(GetJourneyItemEffect),
            typeof(RandomExplorersDieEffect),
            typeof(ExplorerJoinsEffect),
            typeof(ChangeDiscontentEffect),
            typeof(ChangeFearEffect),
            typeof(ChangeNeedEffect),
            typeof(ChangeTravelTimeToNextSectorEffect)
        })]
        private List<IJourneyEventEffectDefinition> effects;

        public string Id => id;
        public int Weight => weight;
        public IEnumerable<IJourneyEventEffectDefinition> Effects => effects;
    }
}
