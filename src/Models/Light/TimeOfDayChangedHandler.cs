/*
 * Handler signature carrying the new TimeOfDay from ISunlightService.
 */
namespace RALVALOR.Core.Models.Light
{
    public delegate void TimeOfDayChangedHandler(TimeOfDay timeOfDay);
}
