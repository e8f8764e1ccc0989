/*
 * Builds the runtime option list of a journey event from its option definitions, either live from
 * current conditions and state or restored from saved option DTOs. Both public overloads feed the
 * private GetOptions, which walks definition.Options in order and asks four delegates per option:
 * whether its index exists, its costs, its availability and its blue flag. Outcomes always come
 * from the definition and are bound to the journey. In the DTO path, saved entries are matched to
 * definitions by position only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Journeys.Events.Options;
using RALVALOR.Core.Models.Journeys.Events.Options.Conditions;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects;
using UniRx;
using UnityEngine;


namespace RALVALOR.Core.Models.Journeys.Events {

    public static class JourneyEventDefinitionExtensions {

        /// <summary>
        /// Live path: every index is accepted, and each cost becomes a result stamped with this
        /// journey. The option's condition is resolved through optionConditions and checked against
        /// state for availability, and IsBlue is read from a second resolution of the same
        /// condition.
        /// </summary>
        public static List<IJourneyEventOption> GetOptions(this IJourneyEventDefinition definition, Options.Conditions.IJourneyEventOptionConditions optionConditions, IJourneyState state, IJourney journey) {
            return definition.GetOptions(journey, _ => true, (_, o) => o.Costs
				    .Select(costs => {
						var result = costs.ToResult();
				        result.Journey = journey;
				        return result;
				    }).ToList(), (_, o) => o.Condition.GetCondition(optionConditions).IsFulfilled(state), (_, o) => o.Condition.GetCondition(optionConditions).IsBlue);
        }

        /// <summary>
        /// Restore path: option i takes its costs, availability and blue flag from dtos[i]. With
        /// three definitions and two DTOs, only the first two options are built.
        /// </summary>
        public static List<IJourneyEventOption> GetOptions(this IJourneyEventDefinition definition, IJourney journey, IList<JourneyOptionDto> dtos) {
            return definition.GetOptions(journey, index => index < dtos.Count, (index, _) => dtos[index].Costs
				    .Select(d => d.ToModel()).ToList(), (index, _) => dtos[index].IsAvailable, (index, _) => dtos[index].IsBlue);
        }
        
        private static List<IJourneyEventOption> GetOptions(this IJourneyEventDefinition definition, IJourney journey,
            Predicate<int> indexExists, Func<int, IJourneyEventOptionDefinition, IList<Options.Costs.IJourneyEventOptionCostResult>> costsFunc,
			Func<int, IJourneyEventOptionDefinition, bool> isAvailableFunc,  Func<int, IJourneyEventOptionDefinition, bool> isBlueFunc) {
            var options = new List<IJourneyEventOption>();
            var index = 0;
            foreach (var optionDefinition in definition.Options) {
                // The index only advances when an option is added, so once indexExists returns
                // false it is asked the same index again and every later definition is skipped
                // too.
                if (indexExists(index)) {
                    // Each call creates new outcome objects per option, so returned options share
                    // no outcome instances.
                    var outcomes = optionDefinition.Outcomes.Select(o => new JourneyEventOutcome(o, journey)).Cast<IJourneyEventOutcome>().ToList();
                    var isAvailable = isAvailableFunc(index, optionDefinition);
                    var isBlue = isBlueFunc(index, optionDefinition);
                    var costs = costsFunc(index, optionDefinition);
                    options.Add(new JourneyEventOption(journey, optionDefinition, index, costs, outcomes, isAvailable, isBlue));
                    index++;
                }
            }
            return options;
        }
        
    }

}
