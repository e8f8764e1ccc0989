/*
 * Persisted tier service that exposes unlocked ids as a set, all tiers as a list, and a lookup by
 * id.
 */
using System.Collections.Generic;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tiers
{
    public interface ITierService : IPersistenceService
    {
        ISet<TierId> UnlockedTierIds { get; }
        
        IList<ITier> Tiers { get; }

        ITier FindById(TierId tierId);
    }
}
