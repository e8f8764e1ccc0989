/*
 * Exposes the two events of an IMedicineDistribution as UniRx observables. Each stream first emits
 * the current state through StartWith, then one value per raised event, and disposing a
 * subscription detaches its handler from the event.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Medicine.Distribution
{
    public static class MedicineEffectExtensions
    {
        public static IObservable<IMedicineDistribution> OnChangedAsObservable(this IMedicineDistribution effect)
        {
            return Observable
                .FromEvent<MedicineEffectChangedHandler, IMedicineDistribution>(
                    h => () => h(effect),
                    h => effect.OnChanged += h,
                    h => effect.OnChanged -= h)
                .StartWith(effect);
        }

        public static IObservable<float> OnConsumedAmountInCurrentPeriodChangedAsObservable(
            this IMedicineDistribution effect)
        {
            return Observable
                .FromEvent<ConsumedAmountInCurrentPeriodChangedHandler, float>(
                    h => amount => h(amount),
                    h => effect.OnConsumedAmountInCurrentPeriodChanged += h,
                    h => effect.OnConsumedAmountInCurrentPeriodChanged -= h)
                .StartWith(effect.ConsumedAmountInCurrentPeriod);
        }
    }
}
