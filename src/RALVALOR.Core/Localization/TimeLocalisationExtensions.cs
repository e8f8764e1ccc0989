namespace RALVALOR.Core.Localization
{
    using System;
    using System.Text;
    using RALVALOR.Core.Models.Light;
    using UnityEngine;

    public static class TimeLocalisationExtensions
    {
        private static readonly LocaKey DayLocaKey = TimeUnit.Day.ToNameLocaKey();
        private static readonly LocaKey HourLocaKey = TimeUnit.Hour.ToNameLocaKey();

        public static string LocalizeExact(this int ticks)
        {
            return ticks switch
            {
                20 => HourLocaKey.Localize(),
                480 => DayLocaKey.Localize(),
                _ => ticks.LocalizeTimespan(),
            };
        }

        public static string LocalizeTimespan(this int ticks, TimespanLocalizationMode localizationMode = TimespanLocalizationMode.Long)
        {
            var sb = new StringBuilder();

            var days = 0;
            if (ticks >= 480)
            {
                days = Mathf.FloorToInt( ticks / 480f );
                ticks -= days * 480;

                sb.Append($"{localizationMode.ToDayTimeLocaKey().Format( new { days } )} ");
            }

            var hours = Mathf.CeilToInt( ticks / 20f );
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

            return sb.ToString().TrimEnd();
        }
    }
}
