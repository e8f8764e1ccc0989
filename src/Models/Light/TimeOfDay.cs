/*
 * Four phases declared Day, Sunset, Night, Dawn; GetTimeOfDay maps hours onto them.
 */
namespace RALVALOR.Core.Models.Light
{
    public enum TimeOfDay
    {
        Day,
        Sunset,
        Night,
        Dawn
    }
}
