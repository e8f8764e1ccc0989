/*
 * Builds the localization keys used to describe starting-choice effect results, and gives those
 * results a common abstract base. A key comes from the concrete type's short name in the Events
 * table. AllDescriptionLocaKeys scans every loaded assembly and yields one key per concrete class
 * that implements IStartingChoiceEffectResult, skipping null namespaces and namespaces containing
 * "Tests". ToDescriptionLocaKey gives the key for a single result instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.StartingChoices.Options.Effects;

public static class StartingChoiceEffectResultExtensions
{
    public static IEnumerable<LocaKey> AllDescriptionLocaKeys() =>
        AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(assembly => assembly.GetTypes())
            .Where(type => type.IsClass && !type.IsInterface && !type.IsAbstract)
            .Where(type => typeof(IStartingChoiceEffectResult).IsAssignableFrom(type))
            .Where(type => type.Namespace != null && !type.Namespace.Contains("Tests"))
            .Select(type => type.ToStartingChoiceEffectDescriptionLocaKey());


    public static LocaKey ToDescriptionLocaKey(IStartingChoiceEffectResult result) =>
        result.GetType().ToStartingChoiceEffectDescriptionLocaKey();

    /// <summary>
    /// Only the short type name is used, so a class named Foo in any namespace gives
    /// "startingChoiceEffect.Foo.description"; two classes with the same short name share a key.
    /// </summary>
    private static LocaKey ToStartingChoiceEffectDescriptionLocaKey(this Type type) =>
        new(TableReferenceId.Events, $"startingChoiceEffect.{type.Name}.description");
}

public abstract class StartingChoiceEffectResult : IStartingChoiceEffectResult
{
    /// <summary>
    /// StartingChoiceService assigns this just before it calls Apply, so implementations can rely
    /// on it inside Apply.
    /// </summary>
    public IStartingChoiceEffects Effects { get; set; }

    public abstract void Apply();

    public abstract string Description { get; }

    public abstract StartingChoiceEffectApplicationTiming ApplicationTiming { get; }
}
