/*
 * Immutable pair of the count before and after a change in a growing resource collection.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources
{
    public readonly struct GrowingResourceCountChangedResult
    {
        public int OldCount { get; }
        public int NewCount { get; }

        public GrowingResourceCountChangedResult(int oldCount, int newCount)
        {
            OldCount = oldCount;
            NewCount = newCount;
        }
    }
}
