/*
 * One harvestable resource, identified by Index. An integer harvester id reserves it through
 * Begin, End and Abort calls, and events report when a harvest starts and when it completes.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources
{
    public interface IGrowingResource<T>
    {
        event ResourceHarvestedHandler<IGrowingResource<T>> OnResourceHarvested;
        event ResourceStartHarvestHandler<IGrowingResource<T>> OnResourceStartHarvest;
        int Index { get; }
        bool CanBeHarvested { get; }
        int? Harvester { get; }
        bool IsReservedBy(int harvester);
        void BeginHarvesting(int harvester);
        void EndHarvesting();
        void AbortHarvesting();
    }
}
