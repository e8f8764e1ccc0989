/*
 * Event categories, from regular and triggered through panic, riot and disaster to inner conflict.
 */
namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    public enum EventType
    {
        Regular,
        Triggered,
        Panic,
        Riot,
        Disaster,
        InnerConflict
    }
}
