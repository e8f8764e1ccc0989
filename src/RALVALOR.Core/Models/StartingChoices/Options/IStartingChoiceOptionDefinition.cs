/*
 * Declares a starting option: an icon sprite, a string id and the effect definitions it carries.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.StartingChoices.Options.Effects;
using UnityEngine;

namespace RALVALOR.Core.Models.StartingChoices.Options;

public interface IStartingChoiceOptionDefinition
{
    Sprite Icon { get; }

    string OptionId { get; }
    
    IEnumerable<IStartingChoiceEffectDefinition> Effects { get; }
    
}
