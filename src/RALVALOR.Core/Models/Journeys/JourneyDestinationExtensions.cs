/*
 * Maps journey destinations to quadrant ids and builds the journey-table localization keys for
 * their names and headlines. LocalizeHeadline combines two keys: an ordinal-specific template, or
 * a shared fallback template when no entry exists for that ordinal, filled with the destination's
 * localized headline.
 */
using System;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Journeys
{
    public static class JourneyDestinationExtensions
    {
        public static QuadrantId ToQuadrant(this JourneyDestination destination)
        {
            // Any value not listed throws instead of returning a default quadrant, including an
            // integer cast to the enum outside its named members.
            return destination switch
            {
                JourneyDestination.NorthEast => QuadrantId.NorthEast,
                JourneyDestination.SouthEast => QuadrantId.SouthEast,
                JourneyDestination.South => QuadrantId.South,
                JourneyDestination.SouthWest => QuadrantId.SouthWest,
                JourneyDestination.NorthWest => QuadrantId.NorthWest,
                JourneyDestination.North => QuadrantId.North,
                _ => throw new
                    ArgumentOutOfRangeException(nameof(destination), destination,
                        "JourneyDestination can not be mapped to QuadrantId")
            };
        }

        public static LocaKey ToNameLocaKey(this JourneyDestination destination)
        {
            // The key uses the enum member's name, so NorthEast gives
            // "journeyDestinations.NorthEast.name" and renaming a member changes its key.
            return new LocaKey(TableReferenceId.Journey, $"journeyDestinations.{destination}.name");
        }
        
        public static LocaKey ToHeadlineLocaKey(this JourneyDestination destination)
        {
            return new LocaKey(TableReferenceId.Journey, $"journeyDestinations.{destination}.headline");
        }
        
        public static string LocalizeHeadline(this JourneyDestination destination, int ordinal)
        {
            LocaKey ordinalKey = GetDestinationHeadlineOrdinalLocaKey(ordinal);
            // For ordinal 3 the key is "journeyDestinations.headlineOrdinal.3"; if that entry is
            // absent, the shared fallback template is used instead.
            if (!ordinalKey.Exists())
                ordinalKey = OrdinalFallbackLocaKey;
            LocaKey headlineKey = destination.ToHeadlineLocaKey();
            // The template receives the localized destination headline through the placeholder
            // destinationHeadline.
            return ordinalKey.Format(new { destinationHeadline = headlineKey.Localize() });
        }
        
        private static readonly LocaKey OrdinalFallbackLocaKey = new (TableReferenceId.Journey, $"journeyDestinations.headlineOrdinal.fallback");

        public static LocaKey GetDestinationHeadlineOrdinalLocaKey(int ordinal)
        {
            return new LocaKey(TableReferenceId.Journey, $"journeyDestinations.headlineOrdinal.{ordinal}");
        }
    }
}
