/*
 * Notification triggered when a caravan arrives at an outpost, with no further conditions.
 * Clicking it moves the camera to the position stored in the message context.
 */
using System;
using RALVALOR.Core.Models.Backgrounds;
using RALVALOR.Core.UI;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Outpost
{
	[Serializable]
	public class CaravanArrivedAtOutpostNotification : TriggeredNotificationDefinition
	{
		public override NotificationId Id => NotificationId.CaravanArrivedAtOutpost;

		public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
		{
			return true;
		}

		public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
		{
			triggers.OnCaravanArrivedAtOutpost();
		}

		public override Action<IMessageContext, INotificationActions> ClickAction
		{
			get { return (context, actions) => actions.MoveCameraTo(context.Position); }
		}
	}
}
