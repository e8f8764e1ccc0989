/*
 * Two time units, Day and Hour, using default numbering 0 and 1.
 */
namespace RALVALOR.Core.Models.Light
{
    public enum TimeUnit
    {
        Day,
        Hour
    }
}
