/*
 * Maps a timespan display mode to the localization key for the day or hour unit: Short picks the
 * unit's short timespan key, Long its full one.
 */
namespace RALVALOR.Core.Localization
{
    using System;
    using RALVALOR.Core.Models.Light;

    public static class TimespanLocalizationModeExtensions
    {
        public static LocaKey ToDayTimeLocaKey(this TimespanLocalizationMode mode)
        {
            // Any mode other than Short or Long, such as an undefined value cast from an integer,
            // throws ArgumentOutOfRangeException, and the hour variant below does the same.
            return mode switch
            {
                TimespanLocalizationMode.Short => TimeUnit.Day.ToTimespanShortLocaKey(),
                TimespanLocalizationMode.Long => TimeUnit.Day.ToTimespanLocaKey(),
                _ => throw new ArgumentOutOfRangeException( nameof(mode), mode, null ),
            };
        }

        public static LocaKey ToHourTimeLocaKey(this TimespanLocalizationMode mode)
        {
            return mode switch
            {
                TimespanLocalizationMode.Short => TimeUnit.Hour.ToTimespanShortLocaKey(),
                TimespanLocalizationMode.Long => TimeUnit.Hour.ToTimespanLocaKey(),
                _ => throw new ArgumentOutOfRangeException( nameof(mode), mode, null ),
            };
        }
    }
}
