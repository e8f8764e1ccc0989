/*
 * Describes removing a perk type by formatting this effect's description key with only the
 * localized perk name.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
	public class RemoveAllPerksEffect : IEventEffect
	{
		private readonly PerkType _perkType;

		public RemoveAllPerksEffect(PerkType perkType)
		{
			_perkType = perkType;
		}

		public string Description => EventEffectExtensions.ToDescriptionLocaKey(this).Format(_perkType.ToNameLocaKey().Localize());
	}
}
