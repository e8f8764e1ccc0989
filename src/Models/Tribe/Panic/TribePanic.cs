/*
 * Models tribe panic as a charging value driven by a supplied source function, the balancing's
 * change interval, threshold and change factors, and a threshold offset taken from modifiers. Tick
 * advances that value and then raises OnChanged. ToDto captures only the current number for
 * saving, and the extension turns OnChanged into an observable seeded with the instance.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Panic;
using RALVALOR.Core.Models.ChangingValue;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;
using UniRx;

namespace RALVALOR.Core.Models.Tribe.Panic
{
    public static class TribePanicExtensions
    {
        public static IObservable<ITribePanic> OnChangedAsObservable(this ITribePanic panic)
        {
            return Observable.FromEvent<TribePanicChangedHandler, ITribePanic>(
                h => () => h(panic),
                h => panic.OnChanged += h, h => panic.OnChanged -= h).StartWith(panic);
        }
    }
    
    
    public class TribePanic : ITribePanic
    {
        private readonly PanicModifiers _modifiers;
        public event TribePanicChangedHandler OnChanged;
        public IChargingValue Value { get; }
        
        public TribePanic(System.Func<float> valueFunc, PanicBalancing balancing, PanicModifiers modifiers)
        {
            _modifiers = modifiers;

            // Factors and offsets are passed as lambdas, so a later change to the modifiers'
            // threshold offset takes effect without rebuilding the value. Both change factors here
            // come straight from balancing, with no modifier scaling.
            Value = new ChargingValue(
                valueFunc,
                balancing.ChangeIntervalInTicks,
                0,
                100,
                balancing.Threshold,
                () => 1,
                () => 0,
                () => _modifiers.ThresholdOffset,
                () => balancing.PositiveChangeFactor,
                () => balancing.NegativeChangeFactor,
                () => true
            );
        }
        
        public void Tick(Tick tick)
        {
            Value.Tick(tick);

            // Raised after the value ticks, so listeners read the already-updated value.
            OnChanged?.Invoke();
        }        
        
        /// <summary>
        /// Re-queried on each access, so it reflects the modifications present at that moment.
        /// </summary>
        public IEnumerable<Modification> ThresholdModifications =>
            _modifiers.ThresholdOffsetModifications.FindAll();
        
        public TribePanicDto ToDto()
        {
            return new TribePanicDto(Value.Value);
        }
    }
}
