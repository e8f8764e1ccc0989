/*
 * Describes progress added to a spiritual upgrade tree by formatting this effect's description key
 * with the localized tree name and the amount, in that order.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.SpiritualUpgrades;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
	public class IncrementSpiritualUpgradesProgressEffect : IEventEffect
	{
		private readonly SpiritualUpgradeTreeType _treeType;
		private readonly int _amount;

		public IncrementSpiritualUpgradesProgressEffect(SpiritualUpgradeTreeType treeType, int amount)
		{
			_treeType = treeType;
			_amount = amount;
		}

		public string Description => EventEffectExtensions.ToDescriptionLocaKey(this).Format(_treeType.ToNameLocaKey().Localize(), _amount);
	}
}
