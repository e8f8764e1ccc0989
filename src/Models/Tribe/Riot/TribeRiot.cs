/*
 * Models tribe riot as a charging value that follows a supplied source, which the service sets to
 * discontent. Balancing provides the interval, threshold and base change factors, and modifiers
 * add a threshold offset and scale the rising and falling factors. Tick advances the value and
 * raises OnChanged. ToDto saves the current number, and the extension exposes changes as an
 * observable that starts with the instance.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Riot;
using RALVALOR.Core.Models.ChangingValue;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;
using UniRx;

namespace RALVALOR.Core.Models.Tribe.Riot
{
    public static class TribeRiotExtensions
    {
        public static IObservable<ITribeRiot> OnChangedAsObservable(this ITribeRiot riot)
        {
            return Observable.FromEvent<TribeRiotChangedHandler, ITribeRiot>(
                h => () => h(riot),
                h => riot.OnChanged += h, h => riot.OnChanged -= h).StartWith(riot);
        }
    }
    
    
    public class TribeRiot : ITribeRiot
    {
        private readonly RiotModifiers _modifiers;
        public event TribeRiotChangedHandler OnChanged;
        public IChargingValue Value { get; }

        public TribeRiot(System.Func<float> valueFunc, RiotBalancing balancing, RiotModifiers modifiers)
        {
            _modifiers = modifiers;

            // The positive and negative factors are products re-evaluated on each read: a positive
            // multiplier of 1.5 on a balancing factor of 2 gives an effective factor of 3, and a
            // multiplier of 0 stops change in that direction.
            Value = new ChargingValue(
                valueFunc,
                balancing.ChangeIntervalInTicks,
                0,
                100,
                balancing.Threshold,
                () => 1,
                () => 0,
                () => _modifiers.ThresholdOffset,
                () => _modifiers.PositiveChangeMultiplier * balancing.PositiveChangeFactor,
                () => _modifiers.NegativeChangeMultiplier * balancing.NegativeChangeFactor,
                () => true
            );
        }
        
        public void Tick(Tick tick)
        {
            Value.Tick(tick);

            OnChanged?.Invoke();
        }        
        
        /// <summary>
        /// These three properties expose the modifications behind the threshold offset and the two
        /// change multipliers, each freshly queried on access.
        /// </summary>
        public IEnumerable<Modification> ThresholdModifications =>
            _modifiers.ThresholdOffsetModifications.FindAll();
        public IEnumerable<Modification> PositiveChangeModifications =>
            _modifiers.PositiveChangeMultiplierModifications.FindAll();
        public IEnumerable<Modification> NegativeChangeModifications =>
            _modifiers.NegativeChangeMultiplierModifications.FindAll();
        
        public TribeRiotDto ToDto()
        {
            return new TribeRiotDto(Value.Value);
        }
    }
}
