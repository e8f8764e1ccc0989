/*
 * An empty marker interface with no members and no base interface.
 */
namespace RALVALOR.Core.Models.Messages.Events.Definitions.InnerConflicts
{
    public interface IConflictStartEvent
    {
    }
}
