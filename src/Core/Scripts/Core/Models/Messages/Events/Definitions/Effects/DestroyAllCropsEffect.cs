/*
 * Fixed-text effect for destroying all crops, localized straight from its key.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class DestroyAllCropsEffect : IEventEffect
    {
        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this).Localize();
    }
}
