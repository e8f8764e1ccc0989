/*
 * Maps a status-change mode to two flags: whether to play the sound and whether to change the
 * perk. Both mappings give true for Manual and false for Restore, and any other value throws
 * ArgumentOutOfRangeException.
 */
using System;

namespace RALVALOR.Core.Models.StayOutOfWater;

public static class StayOutOfWaterExtensions
{
    public static bool PlayStayOutOfWaterSound(this StayOutOfWaterMode mode)
    {
        return mode switch
        {
            StayOutOfWaterMode.Manual => true,
            StayOutOfWaterMode.Restore => false,
            _ => throw new ArgumentOutOfRangeException(nameof(mode), mode, null)
        };
    }

    public static bool ActivatePerk(this StayOutOfWaterMode mode)
    {
        return mode switch
        {
            StayOutOfWaterMode.Manual => true,
            StayOutOfWaterMode.Restore => false,
            _ => throw new ArgumentOutOfRangeException(nameof(mode), mode, null)
        };
    }
}
