/*
 * Serializable snapshot of an Event's state, stored through the private [SerializeField] fields.
 * The full constructor copies the given sequences into new lists, so later changes to the event's
 * own lists do not alter a DTO already built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events
{
	[Serializable]
	public class EventDto : IDto<EventId>, IDto
	{
		[SerializeField] private EventId id;
		[SerializeField] private List<int> shownTicks;
		[SerializeField] private List<EventOption> selectedOptions;
		[SerializeField] private bool active;
		[SerializeField] private MessageContextDto context;

		public EventDto()
		{
		}

		public EventDto(
			EventId id, IEnumerable<int> shownTicks, IEnumerable<EventOption> selectedOptions, bool active,
			MessageContextDto context
		)
		{
			this.id = id;
			this.shownTicks = shownTicks.ToList();
			this.selectedOptions = selectedOptions.ToList();
			this.active = active;
			this.context = context;
		}

		public EventId Id => id;

		public List<int> ShownTicks => shownTicks;

		public List<EventOption> SelectedOptions => selectedOptions;

		public bool Active => active;

		/// <summary>
		/// The stored context is exposed only when active is true; otherwise the getter returns
		/// null.
		/// </summary>
		public MessageContextDto Context => active ? context : null;
	}
}
