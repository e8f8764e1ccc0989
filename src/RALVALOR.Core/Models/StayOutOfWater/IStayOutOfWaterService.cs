/*
 * Declares a toggled stay-out-of-water state tied to a perk type. Status values start at 1, so
 * default(StayOutOfWaterStatus), which is 0, names no member. Change events carry both the status
 * and the mode.
 */
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.StayOutOfWater;

public delegate void StayOutOfWaterStatusChangedHandler(StayOutOfWaterStatus status,
   StayOutOfWaterMode mode);

public enum StayOutOfWaterMode
{
   Manual,
   Restore,
}

public enum StayOutOfWaterStatus
{
   Active = 1,
   Inactive,
}

public interface IStayOutOfWaterService
{
   event StayOutOfWaterStatusChangedHandler OnStayOutOfWaterStatusChanged;

   StayOutOfWaterStatus Status { get; }

   void Toggle();

   PerkType PerkType { get; }
}
