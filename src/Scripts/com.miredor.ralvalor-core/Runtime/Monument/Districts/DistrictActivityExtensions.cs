/*
 * Wraps the two IDistrictActivity events as UniRx observables. Each subscription attaches its own
 * handler and detaches it on dispose. StartWith emits a current value first, and then each later
 * change follows.
 */
using System;
using RALVALOR.Core.Util;
using UniRx;

namespace RALVALOR.Core.Models.Monument.Districts
{
    public static class DistrictActivityExtensions
    {
        public static IObservable<Optional<MonumentDistrictType>> OnActiveDistrictChangedAsObservable(this IDistrictActivity districtActivity)
        {
            // StartWith reads ActiveDistrict when this method is called, not on subscribe, so
            // subscribing later still starts with that earlier value.
            return Observable.FromEvent<ActiveDistrictChangedHandler, Optional<MonumentDistrictType>>(
                    handler => districtType => handler(districtType),
                    handler => districtActivity.OnActiveDistrictChanged += handler,
                    handler => districtActivity.OnActiveDistrictChanged -= handler)
                .StartWith(districtActivity.ActiveDistrict);
        }

        public static IObservable<int> OnCooldownChangedAsObservable(this IDistrictActivity districtActivity)
        {
            return Observable.FromEvent<CooldownChangedHandler, int>(
                    handler => remainingCooldown => handler(remainingCooldown),
                    handler => districtActivity.OnCooldownChanged += handler,
                    handler => districtActivity.OnCooldownChanged -= handler)
                .StartWith(districtActivity.RemainingChangeCooldown);
        }
    }
}
