/*
 * The same four tick durations as the lodge ritual, but with an influence cost in place of a need
 * change.
 */
namespace RALVALOR.Core.Balancings.Buildings.TheFire
{
    public interface IEclipseRitualBalancing
    {
        int CallingTheTribeTicks { get; }

        int RitualOngoingTicks { get; }

        int EndingTicks { get; }

        int CooldownTicks { get; }

        int CostsInInfluence { get; }
    }
}
