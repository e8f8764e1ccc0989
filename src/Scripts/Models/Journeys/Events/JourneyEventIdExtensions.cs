/*
 * Builds localization keys in the Journey table for an event's title, description, option captions
 * and outcome descriptions, nesting option and outcome ids under the event id's string form. For
 * example, event id E, option id O and outcome id U give
 * events.E.options.O.outcomes.U.description.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Journeys.Events.Options;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes;

namespace RALVALOR.Core.Models.Journeys.Events
{
    public static class JourneyEventIdExtensions
    {
        public static LocaKey ToTitleLocaKey(this JourneyEventId id) => new(TableReferenceId.Journey, $"events.{id}.title");
        public static LocaKey ToDescriptionLocaKey(this JourneyEventId id) => new(TableReferenceId.Journey, $"events.{id}.description");

        public static LocaKey ToOptionCaptionLocaKey(this JourneyEventId id, IJourneyEventOptionDefinition option) =>
            new(TableReferenceId.Journey, $"events.{id}.options.{option.Id}.caption");

        public static LocaKey ToOutcomeDescriptionLocaKey(this JourneyEventId id, IJourneyEventOptionDefinition option, IJourneyEventOutcomeDefinition outcome) =>
            new(TableReferenceId.Journey, $"events.{id}.options.{option.Id}.outcomes.{outcome.Id}.description");
    }
}
