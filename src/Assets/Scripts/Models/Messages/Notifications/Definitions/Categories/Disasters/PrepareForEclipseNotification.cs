/*
 * Notification for an upcoming eclipse that registers one eclipse trigger for each entry of
 * daysInAdvance and always passes its conditions. Clicking it moves the camera to the context's
 * position.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Backgrounds;
using RALVALOR.Core.Models.Disasters;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Disasters
{
	[Serializable]
	public class PrepareForEclipseNotification : TriggeredNotificationDefinition
	{
		/// <summary>
		/// Serialized, so stored data can replace these defaults; each value gives one
		/// registration, and an empty list registers none.
		/// </summary>
		[SerializeField] private List<int> daysInAdvance = new List<int>
		{
			5, 4, 3, 2, 1
		};

		public override NotificationId Id => NotificationId.PrepareForEclipse;

		public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
		{
			return true;
		}

		public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
		{
			foreach (int daysUntilEvent in daysInAdvance)
			{
				triggers.OnDisaster(DisasterType.Eclipse, daysUntilEvent);
			}
		}

		public override Action<IMessageContext, INotificationActions> ClickAction
		{
			get { return (context, actions) => actions.MoveCameraTo(context.Position); }
		}
	}
}
