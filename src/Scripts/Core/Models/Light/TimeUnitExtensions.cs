/*
 * Builds localization keys in the Time table from a time unit's enum name.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Light
{
  public static class TimeUnitExtensions
  {
    /// <summary>
    /// The timespan variants append ".timespan" or ".timespan.short" to this same
    /// "TimeUnits.{name}" key.
    /// </summary>
    public static LocaKey ToNameLocaKey(this TimeUnit timeUnit) 
      => new LocaKey(TableReferenceId.Time, $"TimeUnits.{timeUnit}");

    public static LocaKey ToTimespanLocaKey(this TimeUnit timeUnit)
      => new LocaKey(TableReferenceId.Time, $"TimeUnits.{timeUnit}.timespan");
    
    public static LocaKey ToTimespanShortLocaKey(this TimeUnit timeUnit)
      => new LocaKey(TableReferenceId.Time, $"TimeUnits.{timeUnit}.timespan.short");
  }
}
