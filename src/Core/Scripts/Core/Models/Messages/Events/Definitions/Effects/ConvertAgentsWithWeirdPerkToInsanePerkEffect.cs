/*
 * Fixed-text effect: its description key is localized directly, with nothing formatted in.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class ConvertAgentsWithWeirdPerkToInsanePerkEffect : IEventEffect
    {
        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this).Localize();
    }
}
