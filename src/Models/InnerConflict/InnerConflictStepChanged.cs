/*
 * Handler signature carrying an inner conflict's new int step.
 */
namespace RALVALOR.Core.Models.InnerConflict
{
    public delegate void InnerConflictStepChanged(int step);
}
