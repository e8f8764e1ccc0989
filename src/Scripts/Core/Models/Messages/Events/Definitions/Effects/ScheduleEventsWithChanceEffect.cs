/*
 * Describes scheduling several events, each with its own chance, as one line per event in the
 * dictionary's enumeration order.
 */
using System.Collections.Generic;
using System.Text;
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
	public class ScheduleEventsWithChanceEffect : IEventEffect
	{
		private static readonly LocaKey ChanceLocaKey = new(TableReferenceId.Events, "scheduleEventsWithChanceEffect.chanceLabel");
		private readonly IDictionary<EventId, float> _events;

		public ScheduleEventsWithChanceEffect(IDictionary<EventId, float> events)
		{
			_events = events;
		}

		public string Description => EventEffectExtensions.ToDescriptionLocaKey(this).Format(CreateEventsString());

		private string CreateEventsString()
		{
			StringBuilder stringBuilder = new StringBuilder();

			foreach ((EventId id, float chance) in _events)
			{
				// The 0% format multiplies by 100, so 0.4 prints 40%. The percent and label sit in
				// a white rich-text color tag, and AppendLine leaves a trailing newline. An empty
				// dictionary gives an empty string.
				stringBuilder.AppendLine($"<color=white>{chance:0%} {ChanceLocaKey.Localize()}:</color> {id.ToPreviewLocaKey().Localize()}");
			}

			return stringBuilder.ToString();
		}
	}
}
