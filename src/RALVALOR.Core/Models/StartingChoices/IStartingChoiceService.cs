/*
 * Declares the starting choice flow. Show is awaitable through UniTask, options are listed as
 * definitions, and an option is selected by its string id. Its effects can be previewed by the
 * same id, and delayed effects are applied through a separate call. ShouldShow and two events
 * report whether to show and when an option is chosen.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using RALVALOR.Core.Models.StartingChoices.Options;
using RALVALOR.Core.Models.StartingChoices.Options.Effects;

namespace RALVALOR.Core.Models.StartingChoices;

public delegate void StartingChoiceShownHandler();
public delegate void StartingChoiceOptionChosenHandler();

public interface IStartingChoiceService
{
    event StartingChoiceShownHandler OnStartingChoiceShown;
    event StartingChoiceOptionChosenHandler OnStartingChoiceOptionChosen;
    
    UniTask Show();

    void SelectOption(string optionId);
    
    IEnumerable<IStartingChoiceEffectResult> GetEffects(string optionId);
    
    IList<IStartingChoiceOptionDefinition> Options { get; }

    bool ShouldShow { get; }

    void ApplyDelayedEffects();
}
