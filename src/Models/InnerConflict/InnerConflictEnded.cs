/*
 * Handler signature for a conflict ending, carrying its InnerConflictResult.
 */
namespace RALVALOR.Core.Models.InnerConflict
{
    public delegate void InnerConflictEnded(InnerConflictResult result);
}
