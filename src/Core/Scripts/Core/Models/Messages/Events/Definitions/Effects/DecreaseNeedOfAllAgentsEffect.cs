/*
 * Describes an event effect that lowers one need for all agents, using the need's short localized
 * name and the change amount.
 */
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class DecreaseNeedOfAllAgentsEffect : IEventEffect
    {
        private readonly NeedType _needType;
        private readonly int _change;

        public DecreaseNeedOfAllAgentsEffect(NeedType needType, int change)
        {
            _needType = needType;
            _change = change;
        }

        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new { need = _needType.ToShortLocaKey().Localize(), change = _change });
    }
}
