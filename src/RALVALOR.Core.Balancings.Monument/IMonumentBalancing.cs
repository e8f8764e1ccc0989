/*
 * Monument tuning: district switch cooldown, distances from the fire and the stockpile, center
 * radius, sacrifice duration and need increase, and task score. It also holds nested pillar, altar
 * and scaffold settings, and GetDistrictBalancing returns values per MonumentDistrictType.
 */
using RALVALOR.Core.Models.Monument.Districts;

namespace RALVALOR.Core.Balancings.Monument
{
    public interface IMonumentBalancing
    {
        int ChangeActiveDistrictCooldownInTicks { get; }
        int DistanceFromFire { get; }
        int DistanceFromStockpile { get; }
        MonumentPillarsBalancing Pillars { get; }
        int CenterRadius { get; }
        Districts.IMonumentDistrictBalancing GetDistrictBalancing(MonumentDistrictType type);
        int SacrificeDurationInTicks { get; }
        int SpiritualNeedIncreaseOnSacrifice { get; }
        int MonumentTasksScore { get; }
        Altar.MonumentAltarBalancing Altar { get; }
        MonumentScaffoldsBalancing Scaffolds { get; }
    }
}
