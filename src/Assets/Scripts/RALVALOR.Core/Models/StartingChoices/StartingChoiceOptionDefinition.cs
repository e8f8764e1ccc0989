/*
 * A Unity asset, created from the asset menu, that describes one starting-choice option: an icon,
 * an id and a list of effect definitions. The list uses SerializeReference, so it can hold objects
 * of different effect classes, and the SR attribute limits the editor's choices to the nine listed
 * effect types. StartingChoiceService matches selections by OptionId and turns Effects into
 * results, and StartingChoiceOptionDefinitions checks the id and the icon.
 */
using System.Collections.Generic;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Models.StartingChoices.Options.Effects;
using RALVALOR.Core.Models.StartingChoices.Options.Effects.AddStartingMembers;
using RALVALOR.Core.Models.StartingChoices.Options.Effects.AddStartingPerk;
using RALVALOR.Core.Models.StartingChoices.Options.Effects.AddStartingResources;
using RALVALOR.Core.Models.StartingChoices.Options.Effects.DisableTileSpawningInCenter;
using RALVALOR.Core.Models.StartingChoices.Options.Effects.GainRandomBasicSpiritualUpgrade;
using RALVALOR.Core.Models.StartingChoices.Options.Effects.GainRandomBuildingUpgrade;
using RALVALOR.Core.Models.StartingChoices.Options.Effects.RemoveStartingMembers;
using RALVALOR.Core.Models.StartingChoices.Options.Effects.RemoveStartingResources;
using RALVALOR.Core.Models.StartingChoices.Options.Effects.RevealTilesOfTypeInCenter;
using UnityEngine;

namespace RALVALOR.Core.Models.StartingChoices.Options;

[CreateAssetMenu(
    menuName = "RALVALOR/Starting Choice/New Option",
    fileName = "New Option")]
public class StartingChoiceOptionDefinition : ScriptableObject, IStartingChoiceOptionDefinition
{
    [SerializeField] private Sprite icon;

    /// <summary>
    /// Must be unique across all definitions, which ValidateDefinitions enforces. It also forms the
    /// option's name localization key.
    /// </summary>
    [SerializeField] private string optionId;

    /// <summary>
    /// Adding a new effect type requires listing it here, or it cannot be picked for an option in
    /// the editor.
    /// </summary>
    [SerializeReference, SR(new[]
    {
        typeof(AddStartingResourcesEffect), typeof(AddStartingMembersEffect), typeof(AddStartingPerkEffect),
        typeof(DisableTileSpawningInCenterEffect), typeof(RevealTilesOfTypeInCenterEffect),
        typeof(RemoveStartingMembersEffect), typeof(RemoveStartingResourcesEffect),
        typeof(GainRandomBuildingUpgradeEffect), typeof(GainRandomBasicSpiritualUpgradeEffect)
    })]
    private List<IStartingChoiceEffectDefinition> effects;

    public Sprite Icon => icon;

    public string OptionId => optionId;

    public IEnumerable<IStartingChoiceEffectDefinition> Effects => effects;
}
