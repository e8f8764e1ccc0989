/*
 * Describes destroying a number of random buildings; the count is formatted into the text as
 * given.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class DestroyRandomBuildingsEffect : IEventEffect
    {
        private readonly int _count;

        public DestroyRandomBuildingsEffect(int count) => _count = count;

        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this).Format(new { count = _count });
    }
}
