/*
 * Derives event effect description keys from class names, per effect or for every effect class
 * found by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public static class EventEffectExtensions
    {
        /// <summary>
        /// Uses the runtime type: AddAmountToStorageEffect gives key
        /// effects.AddAmountToStorageEffect.description in the Events table.
        /// </summary>
        public static LocaKey ToDescriptionLocaKey(this IEventEffect eventEffect)
            => ToEventEffectDescriptionLocaKey(
                eventEffect.GetType()
            );

        /// <summary>
        /// Only the short type name is used, so renaming an effect class changes its key.
        /// </summary>
        private static LocaKey ToEventEffectDescriptionLocaKey(this Type type)
            => new LocaKey(
                TableReferenceId.Events,
                $"effects.{type.Name}.description"
            );

        /// <summary>
        /// Covers concrete IEventEffect classes in currently loaded assemblies, except those with
        /// no namespace or one containing Tests.
        /// </summary>
        public static IEnumerable<LocaKey> AllDescriptionLocaKeys()
            => AppDomain
                .CurrentDomain
                .GetAssemblies()
                .SelectMany(assembly => assembly.GetTypes())
                .Where(type => type.IsClass && !type.IsInterface && !type.IsAbstract)
                .Where(type => typeof(IEventEffect).IsAssignableFrom(type))
                .Where(type => type.Namespace != null && !type.Namespace.Contains("Tests"))
                .Select(type => ToEventEffectDescriptionLocaKey(type));
    }
}
