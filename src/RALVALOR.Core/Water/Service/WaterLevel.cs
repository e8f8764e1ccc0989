/*
 * Water depth in rising order; None is 0 and so is the default.
 */
namespace RALVALOR.Core.Models.Water
{
    public enum WaterLevel
    {
        None,
        Low,
        Medium,
        High
    }
}
