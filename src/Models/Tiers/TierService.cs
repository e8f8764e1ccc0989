/*
 * Emits the set of unlocked tier ids on subscription and re-reads it whenever any tier's unlock
 * stream emits. Consecutive results that are equal by the set's own Equals are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.ResourceStorages;
using UniRx;

namespace RALVALOR.Core.Models.Tiers
{
    public static class TierServiceExtensions
    {
        public static IObservable<ISet<TierId>> OnTierUnlockedAsObservable(this ITierService tierService)
        {
            return tierService.Tiers.Select(tier => tier.OnUnlockedAsObservable()).CombineLatest().Select(_ => tierService.UnlockedTierIds).StartWith(tierService.UnlockedTierIds).DistinctUntilChanged();
        }
    }
}
