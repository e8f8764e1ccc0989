/*
 * Builds an option's caption key under its event id, so one option can caption differently per
 * event.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    public static class EventOptionExtensions
    {
        public static LocaKey ToCaptionLocaKey(this EventOption option, EventId eventId) => new(TableReferenceId.Events, $"events.{eventId}.options.{option}.caption");
    }
}
