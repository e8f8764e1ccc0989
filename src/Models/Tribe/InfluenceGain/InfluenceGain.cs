/*
 * Computes the tribe's daily influence change and books it into a resource storage. Each Tick
 * rebuilds Increase from the balancing base value, an offset that grows with the rounds since the
 * last unrest, and the modifier multiplier and offset, then raises OnChanged. Only end-of-day
 * ticks move influence. The extension exposes OnChanged as an observable that emits the instance
 * at once and again after every change.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings.InfluenceGain;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;
using UnityEngine;
using UniRx;

namespace RALVALOR.Core.Models.Tribe.InfluenceGain
{
    public static class InfluenceGainExtensions
    {
        public static IObservable<IInfluenceGain> OnChangedAsObservable(this IInfluenceGain influenceGain)
        {
            // The event carries no arguments, so the conversion lambda closes over the instance
            // and hands it to each subscriber.
            return Observable.FromEvent<InfluenceGainChangedHandler, IInfluenceGain>(
                h => () => h(influenceGain),
                h => influenceGain.OnChanged += h, h => influenceGain.OnChanged -= h).StartWith(influenceGain);
        }
    }
    
    public class InfluenceGain : IInfluenceGain
    {
        private readonly IResourceStorage _resourceStorage;
        private readonly InfluenceGainBalancing _balancing;
        private readonly InfluenceGainModifiers _modifiers;
        /// <summary>
        /// Called on every tick rather than cached, so the riot offset always reflects the current
        /// round.
        /// </summary>
        private readonly System.Func<int> _timeSinceLastRiot;

        public event InfluenceGainChangedHandler OnChanged;
        
        public float Increase { get; private set; }
        public float BaseIncrease { get; private set; }
        
        public float TimeSinceLastRiotIncreaseOffset { get; private set; }
        
        public IEnumerable<Modification> Modifications => _modifiers.Modifications.FindAll();

        public InfluenceGain(IResourceStorage resourceStorage,
            InfluenceGainBalancing balancing,
            InfluenceGainModifiers modifiers,
            System.Func<int> timeSinceLastRiot)
        {
            _resourceStorage = resourceStorage;
            _balancing = balancing;
            _modifiers = modifiers;
            _timeSinceLastRiot = timeSinceLastRiot;
        }

        public void Tick(Tick tick)
        {
            CalculateInfluenceGain(tick);

            OnChanged?.Invoke();
        }

        private void CalculateInfluenceGain(Tick tick)
        {
            // The float cast avoids integer division: 25 rounds with a divider of 10 give 2.5, not
            // 2. A divider of zero yields infinity or NaN rather than an exception.
            TimeSinceLastRiotIncreaseOffset = _timeSinceLastRiot()/(float) _balancing.TimeSinceLastRiotDivider;

            BaseIncrease = _balancing.BaseIncrease;
            
            // The multiplier scales the riot offset as well as the base, and the flat offset is
            // added afterwards: base 2, offset 3, multiplier 1.5 and offset -1 give (2 + 3) * 1.5
            // - 1 = 6.5.
            Increase = (BaseIncrease + TimeSinceLastRiotIncreaseOffset) * _modifiers.IncreaseMultiplier
                       + _modifiers.IncreaseOffset;

            // Increase is refreshed on every tick so readers see current values, but influence
            // only changes once per day.
            if (!tick.IsEndOfDay)
                return;

            var increase = Increase;
            
            if (increase > 0)
            {
                _resourceStorage.Add(ResourceType.Influence, increase);
            }
            else if(increase < 0)
            {
                // A negative increase is negated so a positive amount is removed; an increase of
                // exactly zero touches nothing.
                _resourceStorage.RemoveUpTo(ResourceType.Influence, -increase);
            }
        }
    }
}
