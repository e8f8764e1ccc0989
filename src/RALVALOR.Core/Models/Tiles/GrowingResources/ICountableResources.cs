/*
 * Declares countable harvestable resources initialized with a balancing and modifiers, plus a
 * handler that passes the old and new counts.
 */
using RALVALOR.Core.Balancings.CountableResources;

namespace RALVALOR.Core.Models.Tiles.GrowingResources
{
    public interface ICountableResources : IHarvestableResources
    {
        void Initialize(
            ICountableResourceBalancing balancing,
            ICountableResourceModifiers modifiers
        );
    }

    public delegate void CountChangedHandler(int oldCount, int newCount);
}
