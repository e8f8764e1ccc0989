/*
 * Growing resource modifiers: a no-growth flag and a GrowthPMultiplier value.
 */
namespace RALVALOR.Core.Balancings.GrowingResources
{
    public interface IGrowingResourceModifiers
    {
        bool NoGrowth { get; }

        float GrowthPMultiplier { get; }
    }
}
