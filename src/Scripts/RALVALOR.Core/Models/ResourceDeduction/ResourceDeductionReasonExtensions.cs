/*
 * Gives a localization key for the name of a deduction reason. LocustWave reuses the locust-wave
 * perk's name key, and any other reason throws.
 */
using System;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.ResourceDeduction
{
    public static class ResourceDeductionReasonExtensions
    {
        public static LocaKey ToNameLocaKey(this ResourceDeductionReason reason)
        {
            if (reason == ResourceDeductionReason.LocustWave)
            {
                return PerkType.LocustDisasterWave.ToNameLocaKey();
            }
            
            throw new ArgumentOutOfRangeException(nameof(reason), reason, null);
        }
        
    }
}
