/*
 * Starting value, decay amount per time unit, and decay period in ticks for a decaying perk.
 */
namespace RALVALOR.Core.Models.Perks.Definitions
{
    public interface IDecayablePerkDefinition
    {
        float StartingValue { get; }
        float DecayPerTimeUnit { get; }
        int DecayTimeInTicks { get; }
    }
}
