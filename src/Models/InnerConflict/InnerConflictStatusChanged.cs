/*
 * Handler signature carrying an inner conflict's new InnerConflictStatus.
 */
namespace RALVALOR.Core.Models.InnerConflict
{
    public delegate void InnerConflictStatusChanged(InnerConflictStatus status);
}
