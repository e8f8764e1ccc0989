using RALVALOR.Core.Localization;
using RALVALOR.Core.Localization.Extensions;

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
