/*
 * Gives a perk definition a fixed duration, measured in ticks.
 */
namespace RALVALOR.Core.Models.Perks.Definitions
{
    public interface ITimeablePerkDefinition
    {
        int TimeInTicks { get; }
    }
}
