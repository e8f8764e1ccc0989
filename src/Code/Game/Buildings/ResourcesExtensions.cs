/*
 * Scales and formats resource bundles. Each method walks every ResourceType value, skips types
 * whose amount is zero, and builds its result through repeated With calls or string appends. The
 * public Localize and LocalizeColored share one private formatter, which colours an entry red only
 * when its callback returns false.
 */
using System;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Buildings
{
public static class ResourcesExtensions
{
    public static IResources Multiply(this IResources resources, float multiplier)
    {
        var multipliedResources = new Resources();
        // A zero multiplier returns an empty bundle without reading any amount.
        if(multiplier == 0f)
            return multipliedResources;

        foreach (var type in Enums.GetValues<ResourceType>())
        {
            var oldAmount = resources.Amount(type);
            // For example, {wood 4, stone 0} multiplied by 1.5 gives {wood 6}, because stone is
            // skipped for being zero.
            if(oldAmount != 0f) 
                multipliedResources = multipliedResources.With(type, oldAmount*multiplier);
        }
        return multipliedResources;
    }

    public static IResources MultiplyResource(this IResources resources, ResourceType type, float multiplier)
    {
        var multipliedResources = new Resources();
        foreach (var resourceType in Enums.GetValues<ResourceType>())
        {
            var oldAmount = resources.Amount(resourceType);
            // Only the chosen type is scaled, and other nonzero amounts are copied unchanged. For
            // example, {wood 4, food 2} with food times 3 gives {wood 4, food 6}.
            if (oldAmount != 0f)
                multipliedResources = resourceType == type
                    ? multipliedResources.With(resourceType, oldAmount * multiplier)
                    : multipliedResources.With(resourceType, oldAmount);
        }
        return multipliedResources;
    }

    public static string Localize(this IResources resources, string format="0")
    {
        // The callback always returns null, so no entry is coloured red.
        return Localize(resources, (_, _) => default, format);
    }
    
    public static string LocalizeColored(this IResources resources, Func<ResourceType, float, bool> enoughInStorageFunc, string format = "0")
    {
        return Localize(resources, (type, amount) => enoughInStorageFunc(type, amount), format);
    }

    private static string Localize(this IResources resources, Func<ResourceType, float, bool?> enoughInStorageFunc, string format="0")
    {
        var localizedString = "";
        foreach (var type in Enums.GetValues<ResourceType>())
        {
            var amount = resources.Amount(type);
            if (amount == 0f)
                continue;
            
            // The separator goes before every entry except the first, so the result never starts
            // with one.
            if (!string.IsNullOrEmpty(localizedString))
                localizedString = localizedString.AppendLocalizedResourceTrailingSpace();
            
            var typeLocalized = type.Localize(amount, format);
            var enoughInStorage = enoughInStorageFunc(type, amount);
            // Comparing with false means a null result leaves the text uncoloured. An all-zero
            // bundle yields an empty string.
            localizedString += enoughInStorage == false ? typeLocalized.ToRed() : typeLocalized;
        }
        return localizedString;
    }
}
}
