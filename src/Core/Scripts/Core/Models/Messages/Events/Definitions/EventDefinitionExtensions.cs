/*
 * Chooses the notification sound name for an event from its type, and for some triggered events
 * from their id.
 */
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Models.Disasters;

namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    public static class EventDefinitionExtensions
    {
        /// <summary>
        /// Triggered ids not listed fall back to the popup, as do regular events;
        /// EclipseDisasterEnd and SecondEclipseDisasterEnd share one name. Disaster events are cast
        /// to IDisasterEventDefinition, throwing InvalidCastException if they don't implement it,
        /// and take the name from their DisasterType. Unlisted types throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static FabricEventName ToFabricEventName(this IEventDefinition eventDefinition) => eventDefinition.Type switch
        {
            EventType.Regular => FabricEventName.UI_Notifications_Popup,
            EventType.Triggered => eventDefinition.Id switch
            {
                EventId.EclipseDisasterEnd => FabricEventName.UI_Notifications_EclipseEnd,
                EventId.FloodDisasterStage6 => FabricEventName.UI_Notifications_FloodEnd,
                EventId.LocustDisasterEnd => FabricEventName.UI_Notifications_LocustEnd,
                EventId.CataclysmDisasterEnd => FabricEventName.UI_Notifications_CataclysmEnd,
                EventId.SecondEclipseDisasterEnd => FabricEventName.UI_Notifications_EclipseEnd,
                EventId.PlagueDisasterEnd => FabricEventName.UI_Notifications_PlagueEnd,
                _ => FabricEventName.UI_Notifications_Popup
            },
            EventType.Panic => FabricEventName.UI_Notifications_Panic,
            EventType.Riot => FabricEventName.UI_Notifications_Riot,
            EventType.Disaster => ((IDisasterEventDefinition) eventDefinition).DisasterType.ToFabricEventName(),
            EventType.InnerConflict => FabricEventName.UI_Notifications_InnerConflict,
            _ => throw new System.ArgumentOutOfRangeException()
        };
    }
}
