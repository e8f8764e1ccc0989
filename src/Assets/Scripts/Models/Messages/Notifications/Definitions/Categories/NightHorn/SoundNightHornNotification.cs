/*
 * Notification triggered when the time of day changes to sunset and then gated by the horn and
 * light state. Clicking it moves the camera to the context's position.
 */
using System;
using RALVALOR.Core.Models.Backgrounds;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.NightHorn;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.NightHorn
{
	[Serializable]
	public class SoundNightHornNotification : TriggeredNotificationDefinition
	{
		public override NotificationId Id => NotificationId.SoundNightHorn;

		public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
		{
			// All three must hold: sunlight is above zero, the night horn is inactive, and horn
			// automation is off.
			return environment.Sunlight > 0
			       && environment.NightHornStatus == NightHornStatus.Inactive
			       && !environment.NightHornAutomationEnabled;
		}

		public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
		{
			triggers.OnTimeOfDayChanged(TimeOfDay.Sunset);
		}

		public override Action<IMessageContext, INotificationActions> ClickAction
		{
			get { return (context, actions) => actions.MoveCameraTo(context.Position); }
		}
	}
}
