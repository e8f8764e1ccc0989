/*
 * Chooses a regular event in two weighted random steps and then adjusts the odds for the next
 * call. Calculate first picks a category, Common or Rare, from two running weights. It then picks
 * a type, Negative, Neutral, Positive or Disaster, from weights that the balancing supplies for
 * the current act, disaster state and chosen category. After each Common pick the rare weight
 * grows and the common weight shrinks; a Rare pick resets both. ProbabilityItemCollection does the
 * weighted draw, and the two running weights can be saved and restored through
 * RegularEventCalculatorDto.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;
using Random = RALVALOR.Core.Util.Randomness.Random;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.Messages.Events.Types.Regular {
    public class RegularEventCalculator {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(RegularEventCalculator));
        
        /// <summary>
        /// These collections are reused on every call; CalculateCategory and CalculateType clear
        /// them before refilling, so no entries carry over from a previous draw.
        /// </summary>
        private readonly ProbabilityItemCollection<RegularEventCategory> _categoryProbabilities = new ProbabilityItemCollection<RegularEventCategory>();
        private readonly ProbabilityItemCollection<RegularEventType> _typeProbabilities = new ProbabilityItemCollection<RegularEventType>();
        
        private readonly Balancings.Messages.Events.IEventProbabilityBalancing _balancing;
        /// <summary>
        /// Both delegates are called on each Calculate, so the type weights always follow the
        /// current act and disaster state rather than those at construction.
        /// </summary>
        private readonly Func<ActId> _actIdFunc;
        private readonly Func<bool> _disasterActiveFunc;
        /// <summary>
        /// Running category weights on a percent scale, as the debug log shows. The common weight
        /// is kept between -100 and 100. The rare weight is kept between the balancing's reset and
        /// maximum values after each Common pick.
        /// </summary>
        private float _commonEventProbability;
        private float _rareEventProbability;
        private readonly bool _log;

        public RegularEventCalculator(
            Balancings.Messages.Events.IEventProbabilityBalancing balancing,
            Func<ActId> actIdFunc,
            Func<bool> disasterActiveFunc,
            bool log = true
        ) {
            _balancing = balancing;
            _actIdFunc = actIdFunc;
            _disasterActiveFunc = disasterActiveFunc;
            _log = log;
            
            // Initialize sets the starting weights from the balancing; a later InitializeFromDto
            // call overwrites them with saved values.
            Initialize();
        }

        /// <summary>
        /// Restores saved weights as they are, with no clamping.
        /// </summary>
        public void InitializeFromDto(RegularEventCalculatorDto dto) {
            _commonEventProbability = dto.CommonEventProbability;
            _rareEventProbability = dto.RareEventProbability;
        }
        
        /// <summary>
        /// The category is drawn with the current weights before UpdateProbabilities runs, so each
        /// update only affects the next call.
        /// </summary>
        public RegularEventCalculatorResult Calculate() {
            RegularEventCategory category = CalculateCategory();
            Balancings.Messages.Events.IActSpecificEventProbabilities eventProbabilities = _balancing.GetProbabilitiesForAct(
                _actIdFunc(),
                _disasterActiveFunc()
            );
            RegularEventType type = CalculateType(eventProbabilities, category);
            
            if (_log) {
                Logger.LogDebug($"Calculated: {category} {type}");
            }

            UpdateProbabilities(category);
            
            return new RegularEventCalculatorResult(category, type);
        }

        public RegularEventCalculatorDto ToDto() {
            return new RegularEventCalculatorDto(
                _commonEventProbability,
                _rareEventProbability
            );
        }
        
        private void Initialize() {
            _commonEventProbability = _balancing.CommonEventP;
            _rareEventProbability = _balancing.RareEventP;
        }
        
        /// <summary>
        /// Worked cases with RareEventPIncrease 10: rare 20 becomes 30 and common loses the full
        /// 10; rare -20 becomes -10 and common is unchanged because rare is still not positive. The
        /// zero-crossing case is handled separately below.
        /// </summary>
        private void UpdateProbabilities(RegularEventCategory categoryChosen) {
            if (categoryChosen == RegularEventCategory.Common) {
                float reduceBy = _balancing.RareEventPIncrease;
                float rareEventProbability = _rareEventProbability + reduceBy;

                // special case if the probability reaches 0% in one calculation step.
                // This means that with reduceBy being set on 10, the probability goes from -5% to 5%
                if (_rareEventProbability < 0 && rareEventProbability > 0) {
                    // the difference that needs to be reduced from the common probabilities 
                    float overlappingP = rareEventProbability - 0f;

                    // overlappingP equals the new rare weight, so common loses only the part of
                    // the increase that lies above zero.
                    _commonEventProbability -= overlappingP;
                }
                else if (rareEventProbability > 0) {
                    // Rare was already at or above zero, so the whole increase is taken from
                    // common.
                    _commonEventProbability -= reduceBy;
                }

                _commonEventProbability = Mathf.Clamp(_commonEventProbability, -100, 100);
                // The zero checks above use the unclamped sum, and only the stored rare weight is
                // clamped.
                _rareEventProbability = Mathf.Clamp(rareEventProbability, _balancing.RareEventResetP, _balancing.MaxRareEventP);
            }
            else if (categoryChosen == RegularEventCategory.Rare) {
                // A Rare pick resets both weights to the balancing's reset values, not to the
                // initial CommonEventP and RareEventP.
                _commonEventProbability = _balancing.CommonEventResetP;
                _rareEventProbability = _balancing.RareEventResetP;
            }

            if (_log) {
                Logger.LogDebug($"Updated probabilities: Common: {_commonEventProbability}% Rare: {_rareEventProbability}%");
            }
        }

        /// <summary>
        /// Common is added before Rare, so in PickOne's cumulative walk a draw that lands exactly
        /// on the common weight returns Common.
        /// </summary>
        private RegularEventCategory CalculateCategory() {
            _categoryProbabilities.Clear();
            
            _categoryProbabilities.Add(
                RegularEventCategory.Common,
                _commonEventProbability
            );
            _categoryProbabilities.Add(
                RegularEventCategory.Rare,
                _rareEventProbability
            );

            return _categoryProbabilities.PickOne();
        }

        /// <summary>
        /// Each of the four types takes its weight for the chosen category from the act-specific
        /// table, added in the order Negative, Neutral, Positive, Disaster.
        /// </summary>
        private RegularEventType CalculateType(Balancings.Messages.Events.IActSpecificEventProbabilities probabilities, RegularEventCategory category) {
            _typeProbabilities.Clear();

            _typeProbabilities.Add(
                RegularEventType.Negative,
                probabilities.GetNegativeEventP(category)
            );
            _typeProbabilities.Add(
                RegularEventType.Neutral,
                probabilities.GetNeutralEventP(category)
            );
            _typeProbabilities.Add(
                RegularEventType.Positive,
                probabilities.GetPositiveEventP(category)
            );
            _typeProbabilities.Add(
                RegularEventType.Disaster,
                probabilities.GetDisasterEventP(category)
            );

            return _typeProbabilities.PickOne();
        }
    }

    /// <summary>
    /// Weighted chooser: the weights need not sum to 1 or 100, because each draw is scaled by their
    /// total.
    /// </summary>
    public class ProbabilityItemCollection<T> {
        private readonly List<EventItem> _items = new List<EventItem>();

        public void Add(T item, float probability) {
            _items.Add(new EventItem(item, probability));
        }

        public void Clear() {
            _items.Clear();
        }

        /// <summary>
        /// Example: weights 70 and 30 give a total of 100. A random value of 0.75 scales to 75. The
        /// first running sum, 70, is below 75, and the second, 100, reaches it, so the second item
        /// is returned.
        /// </summary>
        public T PickOne() {
            float totalWeight = 0;
            
            foreach (EventItem evt in _items) {
                totalWeight += evt.Probability;
            }

            float randomNumber = Random.Range(0f, 1f) * totalWeight;
            float weightSum = 0;

            foreach (EventItem evt in _items) {
                weightSum += evt.Probability;
                
                if (randomNumber <= weightSum) {
                    return evt.Item;
                }
            }

            // Reached when the collection is empty, or when no running sum reaches the scaled
            // number.
            throw new InvalidOperationException("No events to pick from.");
        }
        
        /// <summary>
        /// Pairs an item with its weight for the running-sum walk in PickOne.
        /// </summary>
        private class EventItem {
            public T Item { get; }
            public float Probability { get; }
            
            public EventItem(T evt, float probability) {
                Item = evt;
                Probability = probability;
            }
        }
    }
}
