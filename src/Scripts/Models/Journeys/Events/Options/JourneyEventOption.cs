/*
 * Runtime form of one option within an event, tied to a journey. It bundles the option's
 * definition, index, availability, special flag, cost results and weighted outcomes.
 * GetEffectsWithProbability previews every outcome with its probability and effect results without
 * applying anything. Choose rolls one outcome by weight, applies its effects and then all option
 * costs. Both methods stamp each effect result with the journey and event, and ToDto saves only
 * availability, the flag and the costs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Journeys.Events.Options.Costs;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Models.Journeys.Events.Options
{
    public class JourneyEventOption : IJourneyEventOption
    {
        private readonly IJourney _journey;

        public JourneyEventOption(IJourney journey, IJourneyEventOptionDefinition definition, int index, IList<IJourneyEventOptionCostResult> costs, IList<IJourneyEventOutcome> outcomes, bool isAvailable, bool isBlue)
        {
            Definition = definition;
            Index = index;
            Outcomes = outcomes;
            _journey = journey;
            IsAvailable = isAvailable;
            IsBlue = isBlue;
            Costs = costs;
        }

        public bool IsAvailable { get; }
        public bool IsBlue { get; }
        public IList<IJourneyEventOptionCostResult> Costs { get; }
        public IList<IJourneyEventOutcome> Outcomes { get; }
        public IJourneyEventOptionDefinition Definition { get; }
        public int Index { get; }

        public IList<Tuple<float, IList<IJourneyEventEffectResult>>> GetEffectsWithProbability(IJourneyEvent evt)
        {
            // The weights are summed as a float, so the share below is a fractional division. For
            // example, weights 1 and 3 give probabilities 0.25 and 0.75.
            float totalWeight = Outcomes.Sum(outcome => outcome.Weight);
            return Outcomes.Select(outcome =>
            {
                IList<IJourneyEventEffectResult> effectResults = outcome.Effects.Select(effect =>
                {
                    var result = effect.GetResult(evt);
                    // Journey and Event are set only after the result is built, so every result
                    // carries this context before the caller sees it.
                    result.Journey = _journey;
                    result.Event = evt;
                    return result;
                }).ToList();
                return Tuple.Create(outcome.Weight / totalWeight, effectResults);
            }).ToList();
        }

        public Tuple<int, IList<IJourneyEventEffectResult>> Choose(IJourneyEvent evt)
        {
            int outcomeIndex;
            IList<IJourneyEventEffectResult> effectResults;

            // TakeRandomOne picks an outcome weighted by o.Weight. IndexOf then finds its position
            // so that callers can record which outcome ran.
            var outcome = Outcomes.TakeRandomOne(o => o.Weight);
            outcomeIndex = Outcomes.IndexOf(outcome);
            // ToList forces the Select to run here. Without it, the effects would only be applied
            // once the list was enumerated, and again on every later enumeration.
            effectResults = outcome.Effects.Select(effect =>
            {
                var result = effect.GetResult(evt);
                result.Journey = _journey;
                result.Event = evt;
                result.Apply();
                return result;
            }).ToList();

            // Costs are applied after the outcome effects. Availability is not checked in this
            // method.
            foreach (var cost in Costs)
            {
                cost.Apply();
            }

            return Tuple.Create(outcomeIndex, effectResults);
        }

        /// <summary>
        /// Outcomes are not part of this DTO. The chosen option and outcome indices are stored
        /// separately in JourneyEventDto.
        /// </summary>
        public JourneyOptionDto ToDto() => new(IsAvailable, IsBlue, Costs.Select(c => c.ToDto()));
    }
}
