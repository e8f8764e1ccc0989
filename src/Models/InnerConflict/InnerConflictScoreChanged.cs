/*
 * Handler signature carrying an inner conflict's new int score.
 */
namespace RALVALOR.Core.Models.InnerConflict
{
    public delegate void InnerConflictScoreChanged(int score);
}
