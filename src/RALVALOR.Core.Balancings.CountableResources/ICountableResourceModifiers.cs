/*
 * Modifier results for countable resources: a growth time multiplier, a count offset and a
 * no-growth flag. Each result is paired with a modifications collection of matching type: float,
 * int or bool.
 */
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Balancings.CountableResources
{
    public interface ICountableResourceModifiers
    {
        float GrowthTimeMultiplier { get; }

        int ResourceCountOffset { get; }

        bool NoGrowth { get; }

        ISinglePropertyFloatModifications GrowthTimeMultiplierModifications { get; }

        ISinglePropertyIntModifications ResourceCountOffsetModifications { get; }

        IBoolModifications NoGrowthModifications { get; }
    }
}
