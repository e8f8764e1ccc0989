/*
 * Handler signature carrying an inner conflict's new float progress.
 */
namespace RALVALOR.Core.Models.InnerConflict
{
    public delegate void InnerConflictProgressChanged(float progress);
}
