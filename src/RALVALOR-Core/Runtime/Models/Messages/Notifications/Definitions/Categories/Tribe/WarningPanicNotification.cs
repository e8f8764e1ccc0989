/*
 * Regular notification that applies once the tribe panic level reaches a configurable threshold.
 * It reports that level, rounded, as its count.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tribe
{
    [System.Serializable]
    public class WarningPanicNotification : RegularNotificationDefinition
    {
        /// <summary>
        /// The threshold is inclusive and defaults to 75 unless serialized data overrides it.
        /// </summary>
        [SerializeField] int minTribePanicLevel = 75;

        public override NotificationId Id => NotificationId.WarningPanic;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            var tribePanicLevel = environment.TribePanicLevel;
            if (tribePanicLevel >= minTribePanicLevel)
            {
                // Math.Round rounds halves to even: a level of 80.6 gives 81 and 76.5 gives 76,
                // while 74.9 fails the 75 check and leaves Count alone.
                context.Count = (int) Math.Round(tribePanicLevel);
                return true;
            }

            return false;
        }
    }
}
