/*
 * Formats perk timing as localized text. A PerkType is resolved to its definition through the
 * shared perk service, and a definition yields its tick duration only when it is timeable,
 * otherwise an empty string. A failed lookup gives the localized perk name with a
 * missing-definition marker instead. A live perk shows its remaining active time.
 */
namespace RALVALOR.Core.Localization
{
    using System;
    using RALVALOR.Core.Models.Perks;
    using RALVALOR.Core.Models.Perks.Definitions;

    public static class PerkLocalizationExtensions
    {
        /// <summary>
        ///     Handles <see cref="PerkType" />s that don't have a <see cref="PerkDefinition" />
        /// </summary>
        public static string LocalizePerkTiming(this PerkType perkType)
        {
            try
            {
                return ModificationLocalizationInstanceHolder.PerkService.FindDefinitionByType(perkType).LocalizePerkTiming();
            }
            catch (ArgumentException)
            {
                return perkType.ToNameLocaKey().Localize() + " [PerkDefinition missing]";
            }
        }

        public static string LocalizePerkTiming(this IPerk perk)
        {
            // Timeable and decayable definitions read ActiveTimeLeft.Value, so the perk must carry
            // a remaining time in those cases or the nullable access throws.
            return perk.Definition switch
            {
                ITimeablePerkDefinition => perk.ActiveTimeLeft.Value.LocalizeTimespan(),
                IDecayablePerkDefinition => perk.ActiveTimeLeft.Value.LocalizeTimespan(),
                _ => string.Empty,
            };
        }

        private static string LocalizePerkTiming(this IPerkDefinition definition)
        {
            return definition is ITimeablePerkDefinition timeable ? timeable.LocalizePerkTiming() : string.Empty;
        }

        private static string LocalizePerkTiming(this ITimeablePerkDefinition timeable)
        {
            return timeable.TimeInTicks.LocalizeTimespan();
        }
    }
}
