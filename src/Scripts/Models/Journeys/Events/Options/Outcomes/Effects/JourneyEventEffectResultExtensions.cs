/*
 * Derives an effect result's localization key from its runtime class name, giving
 * effects.ClassName.description in the Journey table. AllDescriptionLocaKeys scans every loaded
 * assembly for concrete result classes and yields their keys. It skips classes marked as having no
 * localization and classes whose namespace contains Tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects
{
    public static class JourneyEventEffectResultExtensions
    {
        /// <summary>
        /// GetType returns the runtime type, so a derived result uses its own class name and not
        /// the base name.
        /// </summary>
        public static LocaKey ToDescriptionLocaKey(this IJourneyEventEffectResult result) => ToEventEffectDescriptionLocaKey(result.GetType());

        private static LocaKey ToEventEffectDescriptionLocaKey(this Type type) => new(TableReferenceId.Journey, $"effects.{type.Name}.description");

        public static IEnumerable<LocaKey> AllDescriptionLocaKeys() =>
            AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(assembly => assembly.GetTypes())
                .Where(type => type.IsClass && !type.IsInterface && !type.IsAbstract)
                .Where(type => typeof(IJourneyEventEffectResult).IsAssignableFrom(type))
                .Where(type => !typeof(IJourneyEventEffectResultWithoutLoca).IsAssignableFrom(type))
                .Where(type => type.Namespace is not null && !type.Namespace.Contains("Tests"))
                .Select(type => ToEventEffectDescriptionLocaKey(type));
    }
}
