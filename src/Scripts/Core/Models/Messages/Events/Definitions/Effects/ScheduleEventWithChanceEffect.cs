/*
 * Describes scheduling one event with a chance, formatting the description key with the event's
 * localized preview text and the chance as a whole percent, so 0.25 becomes 25%.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
	public class ScheduleEventWithChanceEffect : IEventEffect
	{
		private readonly EventId _eventId;
		private readonly float _chance;

		public ScheduleEventWithChanceEffect(EventId eventId, float chance)
		{
			_eventId = eventId;
			_chance = chance;
		}

		public string Description => EventEffectExtensions.ToDescriptionLocaKey(this).Format(_eventId.ToPreviewLocaKey().Localize(), $"{_chance * 100:F0}%");
	}
}
