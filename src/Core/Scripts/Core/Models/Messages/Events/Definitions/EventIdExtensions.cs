/*
 * Builds the Events-table keys for an event's title, description, lore and preview text from the
 * enum member name.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    public static class EventIdExtensions
    {
        /// <summary>
        /// For EventId.EclipseDisasterEnd this gives events.EclipseDisasterEnd.title; the other
        /// three differ only in the last segment.
        /// </summary>
        public static LocaKey ToTitleLocaKey(this EventId eventId) => new(TableReferenceId.Events, $"events.{eventId}.title");
        
        public static LocaKey ToDescriptionLocaKey(this EventId eventId) => new(TableReferenceId.Events, $"events.{eventId}.description");
        
        public static LocaKey ToLoreLocaKey(this EventId eventId) => new(TableReferenceId.Events, $"events.{eventId}.lore");
        
        public static LocaKey ToPreviewLocaKey(this EventId eventId) => new(TableReferenceId.Events, $"events.{eventId}.preview");
    }
}
