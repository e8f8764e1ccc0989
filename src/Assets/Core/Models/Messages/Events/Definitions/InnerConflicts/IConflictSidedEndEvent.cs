/*
 * Marks an inner conflict ending event with the faction that won.
 */
using RALVALOR.Core.Models.Factions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.InnerConflicts
{
    public interface IConflictSidedEndEvent
    {
        FactionType WinningFaction { get; }
    }
}
