/*
 * Triggered notification tied to the fire's light-emitting radius changing to 0. Its conditions
 * always pass. Clicking it moves the camera to the context position.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tutorial
{
    [System.Serializable]
    public class FireIsOutNotification : TriggeredNotificationDefinition
    {
        public override NotificationId Id => NotificationId.FireIsOut;


        public override void TriggeredBy(IMessageTriggers triggers, IMessageContext context)
        {
            // The argument 0 limits the trigger to a radius change that ends at zero rather than
            // to every radius change.
            triggers.OnTheFireLightEmittingRadiusChanged(0);
        }

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            return true;
        }


        public override Action<IMessageContext, INotificationActions> ClickAction { get; } =
            (context, actions) => { actions.MoveCameraTo(context.Position); };
    }
}
