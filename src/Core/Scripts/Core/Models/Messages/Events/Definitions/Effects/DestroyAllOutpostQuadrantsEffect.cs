/*
 * Fixed-text effect for destroying all outpost quadrants, localized straight from its key.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class DestroyAllOutpostQuadrantsEffect : IEventEffect
    {
        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this).Localize();
    }
}
