/*
 * Builds the localization key for a starting-choice option's display name in the Tribe table; for
 * example, option id X gives "startingChoice.X.name".
 */
using Cysharp.Threading.Tasks;
using RALVALOR.Core.Models.StartingChoices.Options.Effects;
using UniRx;
using UnityEngine;

namespace RALVALOR.Core.Models.StartingChoices.Options;

public static class StartingChoiceOptionDefinitionExtensions
{
    public static RALVALOR.Core.Localization.LocaKey ToNameLocaKey(this IStartingChoiceOptionDefinition definition) =>
        new(RALVALOR.Core.Localization.TableReferenceId.Tribe,
            $"startingChoice.{definition.OptionId}.name");
}
