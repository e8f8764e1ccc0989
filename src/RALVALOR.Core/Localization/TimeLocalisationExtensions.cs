/*
 * Turns a tick count into localized text: exactly one hour or one day becomes the bare unit name,
 * and any other amount goes through LocalizeTimespan, which joins a days part and a rounded-up
 * hours part using the mode's format keys.
 */
namespace RALVALOR.Core.Localization
{
    using System;
    using System.Text;
    using RALVALOR.Core.Models.Light;
    using RALVALOR.Core.Time;
    using UnityEngine;

    public static class TimeLocalisationExtensions
    {
        /// <summary>
        /// Built once when the type initializes, so each exact match reuses the same keys.
        /// </summary>
        private static readonly LocaKey DayLocaKey = TimeUnit.Day.ToNameLocaKey();
        private static readonly LocaKey HourLocaKey = TimeUnit.Hour.ToNameLocaKey();

        public static string LocalizeExact(this int ticks)
        {
            return ticks switch
            {
                Tick.TicksPerHour => HourLocaKey.Localize(),
                Tick.TicksPerDay => DayLocaKey.Localize(),
                _ => ticks.LocalizeTimespan(),
            };
        }

        public static string LocalizeTimespan(this int ticks, TimespanLocalizationMode localizationMode = TimespanLocalizationMode.Long)
        {
            var sb = new StringBuilder();

            var days = 0;
            if (ticks >= Tick.TicksPerDay)
            {
                days = Mathf.FloorToInt( ticks / (float) Tick.TicksPerDay );
                ticks -= days * Tick.TicksPerDay;

                sb.Append($"{localizationMode.ToDayTimeLocaKey().Format( new { days } )} ");
            }

            // Rounds up, so any partial hour counts as a whole one.
            var hours = Mathf.CeilToInt( ticks / (float) Tick.TicksPerHour );
            // Rounding can reach a full day. The extra day is then carried over and the days text
            // is rebuilt.
            if (hours >= 24)
            {
                days++;
                hours -= 24;
                sb.Clear();
                sb.Append($"{localizationMode.ToDayTimeLocaKey().Format( new { days } )} ");
            }

            if (hours > 0)
            {
                sb.Append( localizationMode.ToHourTimeLocaKey().Format( new { hours } ) ?? "" );
            }

            // Removes the trailing space left when no hours part follows; zero ticks yield an
            // empty string.
            return sb.ToString().TrimEnd();
        }
    }
}
