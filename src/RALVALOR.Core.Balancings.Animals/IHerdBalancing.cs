/*
 * Herd timings in ticks: extinct growth, minimum and maximum growth, and flight mode duration.
 */
namespace RALVALOR.Core.Balancings.Animals
{
    public interface IHerdBalancing
    {
        int ExtinctGrowthInTicks { get; }
        int MinimumGrowthInTicks { get; }
        int MaximumGrowthInTicks { get; }
        int FlightModeDurationInTicks { get; }
    }
}
