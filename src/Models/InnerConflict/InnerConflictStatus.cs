/*
 * Inner conflict states, using default numbering from 0 (Inactive) to 4 (Resolved).
 */
namespace RALVALOR.Core.Models.InnerConflict
{
    public enum InnerConflictStatus
    {
        Inactive,
        HeatingUp,
        Ongoing,
        Fighting,
        Resolved
    }
}
