/*
 * Describes spawning agents by formatting this effect's description key with the agent count.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
	public class SpawnAgentsEffect : IEventEffect
	{
		private readonly int _count;

		public SpawnAgentsEffect(int count)
		{
			_count = count;
		}

		public string Description => EventEffectExtensions.ToDescriptionLocaKey(this).Format(_count);
	}
}
