/*
 * Notification that registers for night horn toggles and passes its conditions only while horn
 * automation is disabled at check time.
 */
using System;
using RALVALOR.Core.Models.Backgrounds;
using RALVALOR.Core.Models.NightHorn;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.NightHorn
{
	[Serializable]
	public class NightHornNoLongerActiveNotification : TriggeredNotificationDefinition
	{
		public override NotificationId Id => NotificationId.NightHornNoLongerActive;

		public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
		{
			return !environment.NightHornAutomationEnabled;
		}

		public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
		{
			// Matches only a toggle to Inactive while in Auto mode; any other combination of
			// status and mode does not trigger.
			triggers.OnNightHornToggled((status, mode) =>
				status == NightHornStatus.Inactive && mode == NightHornMode.Auto);
		}
	}
}
