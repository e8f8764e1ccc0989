/*
 * Notification that registers for the flood disaster reaching stage 4 and passes its conditions
 * once triggered. Clicking it moves the camera to the position held in the message context.
 */
using System;
using RALVALOR.Core.Models.Backgrounds;
using RALVALOR.Core.Models.Disasters;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Disasters
{
	[Serializable]
	public class FloodStage4Notification : TriggeredNotificationDefinition
	{
		public override NotificationId Id => NotificationId.FloodStage4;

		public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
		{
			return true;
		}

		public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
		{
			// The stage is passed as 4; this and the Id are the only differences from the stage 3
			// notification.
			triggers.OnDisasterStage(DisasterType.Flood, 4);
		}

		public override Action<IMessageContext, INotificationActions> ClickAction
		{
			get { return (context, actions) => actions.MoveCameraTo(context.Position); }
		}
	}
}
