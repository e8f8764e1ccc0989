/*
 * Derives localisation keys in the Journey table from a cost result's class name; for example,
 * LoseRandomJourneyItemCostResult maps to costs.LoseRandomJourneyItemCostResult.description.
 * AllDescriptionLocaKeys uses reflection over every loaded assembly to list the key each concrete
 * cost result type needs.
 */
using System;
using System.Linq;
using System.Reflection;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Costs
{
    public static class JourneyEventOptionCostResultExtension
    {
        /// <summary>
        /// Uses the runtime type, so renaming a result class changes its key.
        /// </summary>
        public static LocaKey ToDescriptionLocaKey(this IJourneyEventOptionCostResult result)
        {
            return result.GetType().ToEventEffectDescriptionLocaKey();
        }

        private static LocaKey ToEventEffectDescriptionLocaKey(this Type type)
        {
            return new LocaKey(TableReferenceId.Journey, $"costs.{type.Name}.description");
        }

        public static System.Collections.Generic.IEnumerable<LocaKey> AllDescriptionLocaKeys()
        {
            // Drops abstract types, types marked IJourneyEventOptionCostResultWithoutLoca (such as
            // the resources cost, which builds its text from the resource name), types with no
            // namespace, and namespaces containing Tests.
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(assembly => assembly.GetTypes())
                .Where(type => type.IsClass && !type.IsInterface && !type.IsAbstract)
                .Where(type => typeof(IJourneyEventOptionCostResult).IsAssignableFrom(type))
                .Where(type => !typeof(IJourneyEventOptionCostResultWithoutLoca).IsAssignableFrom(type))
                .Where(type => type.Namespace != null && !type.Namespace.Contains("Tests"))
                .Select(type => type.ToEventEffectDescriptionLocaKey());
        }
    }
}
