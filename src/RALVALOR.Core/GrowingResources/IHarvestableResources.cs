/*
 * Harvesting keyed by an integer harvester id. BeginHarvesting reserves an amount, and the
 * harvester then either ends the harvest, which returns an int, or aborts it. Counts cover total,
 * reserved and original resources.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Tiles.GrowingResources
{
    public interface IHarvestableResources
    {
        event CountChangedHandler OnCountChanged;
        bool IsEmpty { get; }
        bool HasAnyResourceToHarvest { get; }
        List<int> Harvesters { get; }
        int Count { get; }
        int GetOriginalResourceCount(bool includeOffset = true);
        int ReservedCount { get; }
        void BeginHarvesting(int harvester, int amount);
        bool IsHarvestedBy(int harvester);
        void AbortHarvesting(int harvester);
        int EndHarvesting(int harvester);
    }
}
