/*
 * Picks a random subset of the configured starting-choice options, announces them, waits until the
 * player chooses one, and then applies that option's effects. Initialize validates the definitions
 * and fills Options, so it must run before Show or SelectOption. Show raises OnStartingChoiceShown
 * and completes only once SelectOption has matched an option. Effect results timed
 * AfterMapGeneration are queued until ApplyDelayedEffects runs, and all others apply at selection.
 * Every result receives the shared effects object before Apply.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Run;
using RALVALOR.Core.Models.StartingChoices.Options;
using RALVALOR.Core.Models.StartingChoices.Options.Effects;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using Zenject;

namespace RALVALOR.Core.Models.StartingChoices;

public class StartingChoiceService : IStartingChoiceService, IInitializable
{
    private readonly IStartingChoiceOptionDefinitions _optionDefinitions;
    private readonly Balancing _balancing;
    private readonly IRunService _runService;
    private readonly IStartingChoiceEffects _effects;

    public event StartingChoiceShownHandler? OnStartingChoiceShown;
    public event StartingChoiceOptionChosenHandler? OnStartingChoiceOptionChosen;

    /// <summary>
    /// True only when the setting is enabled and the run count has reached the minimum; with a
    /// minimum of 3, run count 2 gives false and run count 3 gives true.
    /// </summary>
    public bool ShouldShow =>
        GameSettings.EnableStartingChoice &&
        !(_runService.Run.RunCount < _balancing.StartingChoice.MinRunsBeforeStartingChoice);

    public IList<IStartingChoiceOptionDefinition> Options { get; } = new List<IStartingChoiceOptionDefinition>();

    /// <summary>
    /// Holds the AfterMapGeneration results of the chosen option, in effect-list order, until
    /// ApplyDelayedEffects runs.
    /// </summary>
    private readonly IList<IStartingChoiceEffectResult> _delayedResultsToApply =
        new List<IStartingChoiceEffectResult>();

    /// <summary>
    /// Set only by a successful SelectOption and polled by ShowInternal. Nothing in this class
    /// resets it, so once it is set, any later Show completes right after raising its event.
    /// </summary>
    private bool _isOptionSelected;

    public StartingChoiceService(
        IStartingChoiceOptionDefinitions optionDefinitions,
        Balancing balancing,
        IRunService runService,
        IStartingChoiceEffects effects
    )

    {
        _optionDefinitions = optionDefinitions;
        _balancing = balancing;
        _runService = runService;
        _effects = effects;
    }

    public void Initialize()
    {
        // Validation runs first, so a duplicate id or a missing icon throws before any options are
        // picked.
        _optionDefinitions.ValidateDefinitions();
        PrepareOptions();
    }

    public async UniTask Show()
    {
        await ShowInternal();
    }

    /// <summary>
    /// Only ids among the randomly picked Options match. An unknown id just logs, and the flag
    /// stays false, so a pending Show keeps waiting.
    /// </summary>
    public void SelectOption(string optionId)
    {
        var optionDefinition = GetEventOptionDefinition(optionId);
        if (optionDefinition == null)
        {
            Logger.LogWarning("No option with id " + optionId + " found");
            return;
        }

        HandleSelectedOption(optionDefinition);
        // The flag is set after the effects are applied and the chosen event is raised, so the
        // awaiting Show resumes only after both.
        _isOptionSelected = true;
    }

    /// <summary>
    /// Builds fresh results for previewing an option. They are neither applied nor queued, and
    /// their Effects property is not set here.
    /// </summary>
    public IEnumerable<IStartingChoiceEffectResult> GetEffects(string optionId)
    {
        var optionDefinition = GetEventOptionDefinition(optionId);
        if (optionDefinition == null)
        {
            Logger.LogWarning("No option with id " + optionId + " found");
            return Enumerable.Empty<IStartingChoiceEffectResult>();
        }

        return optionDefinition.Effects.Select(effect => effect.ToResult());
    }

    public void ApplyDelayedEffects()
    {
        // Applies the queued results in order, then empties the queue, so a second call does
        // nothing until another selection queues more.
        _delayedResultsToApply.ForEach(ApplyEffectResult);
        _delayedResultsToApply.Clear();
    }

    private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(StartingChoiceService));

    private void PrepareOptions()
    {
        var optionDefinitions = _optionDefinitions.Definitions.ToList();
        var optionsToShow = _balancing.StartingChoice.OptionsToShow;
        // For example, 2 configured definitions with OptionsToShow set to 3 throws here.
        if (optionDefinitions.Count < optionsToShow)
        {
            throw new System.InvalidOperationException($"Balancing for whale event has ({optionsToShow}) options to show, but only ({optionDefinitions.Count}) options are configured");
        }

        // Picks optionsToShow entries from the configured list using TakeRandom, then appends them
        // to Options.
        var randomizedOptions = optionDefinitions.TakeRandom(optionsToShow);

        randomizedOptions.ForEach(option => { Options.Add(option); });
    }

    private IStartingChoiceOptionDefinition GetEventOptionDefinition(string optionId)
    {
        // Searches only the picked options and returns null when none has the id.
        return Options.FirstOrDefault(option => option.OptionId == optionId);
    }

    private void HandleSelectedOption(IStartingChoiceOptionDefinition option)
    {
        Logger.LogDebug("Selected option: " + option.OptionId);
        ApplyEffectResults(option);
        OnStartingChoiceOptionChosen?.Invoke();
    }

    private void ApplyEffectResults(IStartingChoiceOptionDefinition option)
    {
        // ToResult is called once per effect. Immediate results apply in list order while the loop
        // runs, before the chosen event fires.
        option.Effects.ForEach(effect =>
        {
            var effectResult = effect.ToResult();
            if (effectResult.ApplicationTiming ==
                StartingChoiceEffectApplicationTiming.AfterMapGeneration)
            {
                _delayedResultsToApply.Add(effectResult);
            }
            else
            {
                ApplyEffectResult(effectResult);
            }
        });
    }

    private void ApplyEffectResult(IStartingChoiceEffectResult result)
    {
        // Assigned right before Apply so that the result acts on the shared effects instance.
        result.Effects = _effects;
        result.Apply();
    }

    private async UniTask ShowInternal()
    {
        Logger.LogDebug("Showing whale event");
        OnStartingChoiceShown?.Invoke();

        // Polls the flag, and the task finishes on the first check after SelectOption has
        // succeeded.
        await UniTask.WaitUntil(() => _isOptionSelected);
    }
}
