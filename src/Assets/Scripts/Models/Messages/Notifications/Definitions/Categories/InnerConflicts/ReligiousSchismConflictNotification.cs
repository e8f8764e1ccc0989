/*
 * Regular notification rather than a trigger-driven one: it qualifies whenever the environment
 * reports the YgReligiousSchism inner conflict as ongoing. Clicking it opens the cohesion window
 * and ignores the message context.
 */
using System;
using RALVALOR.Core.Models.Backgrounds;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.UI;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.InnerConflicts
{
	[Serializable]
	public class ReligiousSchismConflictNotification : RegularNotificationDefinition
	{
		public override NotificationId Id => NotificationId.ReligiousSchism;

		public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
		{
			return environment.IsInnerConflictOngoing(InnerConflictType.YgReligiousSchism);
		}

		public override Action<IMessageContext, INotificationActions> ClickAction
		{
			get { return (_, actions) => actions.ShowUiElement(UIElementId.CohesionWindow); }
		}
	}
}
