/*
 * Describes a tolerance increase by formatting this effect's description key with the raw change
 * amount.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
	public class IncreaseToleranceEffect : IEventEffect
	{
		private readonly int _change;

		public IncreaseToleranceEffect(int change)
		{
			_change = change;
		}

		public string Description => EventEffectExtensions.ToDescriptionLocaKey(this).Format(_change);
	}
}
