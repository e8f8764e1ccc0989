/*
 * Describes disabling one spiritual upgrade tree, formatting the tree type's localized name under
 * the tree placeholder of this class's description key.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.SpiritualUpgrades;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class DisableSpiritualTreeEffect : IEventEffect
    {
        private readonly SpiritualUpgradeTreeType _treeType;

        public DisableSpiritualTreeEffect(SpiritualUpgradeTreeType treeType) => _treeType = treeType;

        public string Description =>
            EventEffectExtensions.ToDescriptionLocaKey(this).Format(new { tree = _treeType.ToNameLocaKey().Localize() });
    }
}
