/*
 * Extends a resource storage with ticking and production history. Per-type history can be seeded
 * from (int, float) pairs, production is recorded through Produce, and daily production is read
 * back per type.
 */
using System;
using System.Collections.Generic;

namespace RALVALOR.Core.Models.ResourceStorages
{
    public delegate void ProductionStatsChangeHandler();
    public interface IHistoryResourceStorage : IResourceStorage, RALVALOR.Core.Time.ITickable
    {
        event ProductionStatsChangeHandler OnProductionStatsChanged;
        
        float DailyProduction(ResourceType type);
        void InitializeHistory(ResourceType type, IList<Tuple<int,float>> history);
        void Produce(ResourceType type, float amount);
    }
}
