/*
 * Derives display and grouping data from FactionType: localisation keys in the Tribe table, an
 * icon class name, a hex colour, and the cluster each faction belongs to.
 */
using System;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Factions
{
    public static class FactionTypeExtensions
    {
        public static LocaKey ToNameLocaKey(this FactionType factionType)
        {
            return new LocaKey(TableReferenceId.Tribe, $"factions.{factionType}.name");
        }

        public static LocaKey ToDescriptionLocaKey(this FactionType factionType)
        {
            return new LocaKey(TableReferenceId.Tribe, $"factions.{factionType}.description");
        }

        public static string ToIconClass(this FactionType factionType)
        {
            // Puts "faction-" in front of the kebab-case form of the enum member name.
            return $"faction-{factionType.ToKebabCase()}";
        }

        public static string ToColor(this FactionType factionType)
        {
            // The four philosophical factions share one colour, while the two faith factions each
            // have their own.
            var color = factionType switch
            {
                FactionType.GreenFaith => "#B2FA6B",
                FactionType.YellowFaith => "#FDDD6F",
                FactionType.Control => "#f9edd3",
                FactionType.Freedom => "#f9edd3",
                FactionType.Improvement => "#f9edd3",
                FactionType.Protection => "#f9edd3",
                _ => throw new ArgumentOutOfRangeException(nameof(factionType), factionType, null)
            };

            return $"{color}";
        }

        public static FactionClusterType ToCluster(this FactionType factionType)
        {
            // Gives two spiritual factions and four philosophical ones. Any other value throws.
            return factionType switch
            {
                FactionType.GreenFaith => FactionClusterType.Spiritual,
                FactionType.YellowFaith => FactionClusterType.Spiritual,
                FactionType.Protection => FactionClusterType.Philosophical,
                FactionType.Freedom => FactionClusterType.Philosophical,
                FactionType.Improvement => FactionClusterType.Philosophical,
                FactionType.Control => FactionClusterType.Philosophical,
                _ => throw new ArgumentOutOfRangeException(nameof(factionType), factionType, null)
            };
        }

        public static int GetFactionTypeCount()
        {
            // Counts every declared enum value, including any that the switches above would
            // reject.
            return Enum.GetValues(typeof(FactionType)).Length;
        }
    }
}
