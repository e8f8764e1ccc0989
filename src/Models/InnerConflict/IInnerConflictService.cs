/*
 * Tickable, persistable registry of inner conflicts addressed by InnerConflictType. Score is added
 * per conflict type and faction, and status is read per type. IsFactionInAnyConflictOfStatus asks
 * whether a faction takes part in any conflict with a given status.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.InnerConflict
{
    public interface IInnerConflictService : ITickable, IPersistenceService
    {
        void AddScore(InnerConflictType conflictType, FactionType factionType, int score);
        IEnumerable<IInnerConflict> InnerConflicts { get; }
        InnerConflictStatus GetStatus(InnerConflictType conflictType);
        bool IsFactionInAnyConflictOfStatus(FactionType factionType, InnerConflictStatus status);
    }
}
