/*
 * Notification triggered when a spiritual upgrade becomes unlockable, with no further conditions.
 * Clicking it opens the spiritual upgrades UI element and ignores the message context.
 */
using System;
using RALVALOR.Core.Models.Backgrounds;
using RALVALOR.Core.UI;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.SpiritualUpgrades
{
	[Serializable]
	public class SpiritualUpgradeAvailableNotification : TriggeredNotificationDefinition
	{
		public override NotificationId Id => NotificationId.SpiritualUpgradeAvailable;

		public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
		{
			return true;
		}

		public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
		{
			triggers.OnSpiritualUpgradeUnlockable();
		}

		public override Action<IMessageContext, INotificationActions> ClickAction
		{
			get { return (_, actions) => actions.ShowUiElement(UIElementId.SpiritualUpgrades); }
		}
	}
}
