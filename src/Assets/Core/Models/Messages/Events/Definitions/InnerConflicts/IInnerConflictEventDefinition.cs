/*
 * Tags an event definition with the inner conflict type it belongs to.
 */
using RALVALOR.Core.Models.InnerConflict;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.InnerConflicts
{
    public interface IInnerConflictEventDefinition
    {
        InnerConflictType InnerConflictType { get; }
    }
}
