/*
 * Notification registered on agent disappearances whose conditions always pass. Clicking it moves
 * the camera to the position in the message context.
 */
using System;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Backgrounds;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Monument
{
	[Serializable]
	public class AgentSacrificedInMonumentNotification : TriggeredNotificationDefinition
	{
		public override NotificationId Id => NotificationId.AgentSacrificedInMonument;

		public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
		{
			return true;
		}

		public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
		{
			// The predicate ignores its first argument and matches only disappearances whose
			// reason is SacrificedInMonument.
			triggers.OnAgentDisappears((_, reason) => reason == DisappearingReason.SacrificedInMonument);
		}

		public override Action<IMessageContext, INotificationActions> ClickAction
		{
			get { return (context, actions) => actions.MoveCameraTo(context.Position); }
		}
	}
}
