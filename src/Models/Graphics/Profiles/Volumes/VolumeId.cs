/*
 * Enumerates the five volume identifiers; values run 0 to 4 in declared order.
 */
namespace RALVALOR.Core.Models.Graphics.Profiles.Volumes
{
    public enum VolumeId
    {
        Day,
        Night,
        Eclipse,
        Plague,
        Cataclysm
    }
}
