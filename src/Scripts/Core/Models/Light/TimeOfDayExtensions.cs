/*
 * Maps a time of day to a sunlight level of 0 or 1, and builds localization keys in the Time table
 * from the enum name.
 */
using RALVALOR.Core.Localization;
using System;

namespace RALVALOR.Core.Models.Light
{
  public static class TimeOfDayExtensions
  {
    /// <summary>
    /// Night is the only dark value. Any value outside the four listed ones throws.
    /// </summary>
    public static int ToLightIntensity(this TimeOfDay timeOfDay) => timeOfDay switch
    {
      TimeOfDay.Day => 1,
      TimeOfDay.Sunset => 1,
      TimeOfDay.Night => 0,
      TimeOfDay.Dawn => 1,
      _ => throw new ArgumentOutOfRangeException(nameof(timeOfDay), timeOfDay, null),
    };

    public static bool HasLightIntensity(this TimeOfDay timeOfDay) => timeOfDay.ToLightIntensity() > 0;
    
    /// <summary>
    /// For example, Night gives the key "TimeOfDay.Night.description".
    /// </summary>
    public static LocaKey ToDescriptionLocaKey(this TimeOfDay timeOfDay) 
      => new LocaKey(TableReferenceId.Time, $"TimeOfDay.{timeOfDay}.description");
    
    public static LocaKey ToNameLocaKey(this TimeOfDay timeOfDay) 
      => new LocaKey(TableReferenceId.Time, $"TimeOfDay.{timeOfDay}");
  }
}
