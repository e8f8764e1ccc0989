/*
 * Gives a fixed-duration perk its remaining ticks as TimeInTicks minus ticks already active; it
 * stays active only while that is positive, so 50 of 50 ticks means inactive.
 */
namespace RALVALOR.Core.Models.Perks.Definitions
{
    public static class TimeablePerkDefinitionExtensions
    {
        
        public static bool IsActive(this ITimeablePerkDefinition timeable, int timeAlreadyActive)
        {
            return timeable.ActiveTimeLeft(timeAlreadyActive) > 0;
        }
        
        public static int ActiveTimeLeft(this ITimeablePerkDefinition timeable, int timeAlreadyActive)
        {
            return timeable.TimeInTicks - timeAlreadyActive; 
        }
    }
}
