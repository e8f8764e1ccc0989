/*
 * Countable resource growth: a growth flag, a growth interval in ticks and a maximum count.
 */
namespace RALVALOR.Core.Balancings.CountableResources
{
    public interface ICountableResourceBalancing
    {
        bool HasGrowth { get; }

        int GrowthTicks { get; }

        int MaximumNumberOfResources { get; }
    }
}
