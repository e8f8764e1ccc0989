/*
 * Owns the set of hives. It spawns a given number in a quadrant, clears all of them, counts them,
 * and raises spawn and destroy events.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Locust.Hives
{
    public interface ILocustHiveService
    {
        event HiveSpawnedHandler OnHiveSpawned;
        event AnyHiveDestroyedHandler OnAnyHiveDestroyed;
        IEnumerable<ILocustHive> Hives { get; }
        void ClearAllHives();
        void SpawnHives(int amount, QuadrantId quadrantId);

        int HiveCount { get; }
    }
}
