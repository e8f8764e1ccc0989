/*
 * Describes a decrease in tolerance, putting the change amount into the text under the change
 * placeholder.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class DecreaseToleranceEffect : IEventEffect
    {
        private readonly int _change;

        public DecreaseToleranceEffect(int change) => _change = change;

        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this).Format(new { change = _change });
    }
}
