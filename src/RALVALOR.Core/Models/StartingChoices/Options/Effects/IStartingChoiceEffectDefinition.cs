/*
 * A starting choice effect definition converts into an effect result.
 */
namespace RALVALOR.Core.Models.StartingChoices.Options.Effects;

public interface IStartingChoiceEffectDefinition
{
    IStartingChoiceEffectResult ToResult();
}
