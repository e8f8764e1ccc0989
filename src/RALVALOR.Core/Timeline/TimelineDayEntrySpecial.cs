/*
 * Disaster kinds that a timeline day can mark, numbered from 1.
 */
namespace RALVALOR.Core.Models.Timeline
{
    public enum TimelineDayEntrySpecial
    {
        EclipseDisaster = 1,
        FloodDisaster,
        LocustDisaster,
        CataclysmDisaster,
        PlagueDisaster
    }
}
