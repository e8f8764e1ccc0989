/*
 * Spirit lodge ritual tuning: tick counts for the calling, ongoing, ending and cooldown stages,
 * plus a spiritual need change.
 */
namespace RALVALOR.Core.Balancings.Buildings.SpiritLodge
{
    public interface IRitualBalancing
    {
        int CallingTheTribeTicks { get; }

        int RitualOngoingTicks { get; }

        int EndingTicks { get; }

        int CooldownTicks { get; }

        int SpiritualNeedChange { get; }
    }
}
