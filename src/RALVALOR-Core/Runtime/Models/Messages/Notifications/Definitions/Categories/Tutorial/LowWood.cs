/*
 * Regular tutorial hint that applies when wood stored in the centre quadrant drops below a
 * threshold, but only after more than 100 ticks.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tutorial
{
    [System.Serializable]
    public class LowWood : RegularNotificationDefinition
    {
        [Header("Conditions")]
        [SerializeField] public int woodThreshold = 10;

        public override NotificationId Id => NotificationId.LowWood;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            var woodInCenter = environment.GetAmountInStorage(ResourceType.Wood, QuadrantId.Center);

            // With 9 wood at tick 150 the result is true. At tick 100 it is false whatever the
            // stock.
            return woodInCenter < woodThreshold && environment.TimeInTicks > 100;
        }
    }
}
