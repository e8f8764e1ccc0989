/*
 * Regular notification that applies once the tribe riot level reaches a configurable threshold. It
 * reports that level, rounded, as its count.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications.Definitions.Categories.Tribe
{
    [System.Serializable]
    public class WarningRiotNotification : RegularNotificationDefinition
    {
        /// <summary>
        /// The threshold is inclusive and defaults to 75 unless serialized data overrides it.
        /// </summary>
        [SerializeField] int minTribeRiotLevel = 75;

        public override NotificationId Id => NotificationId.WarningRiot;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context)
        {
            var tribeRiotLevel = environment.TribeRiotLevel;
            if (tribeRiotLevel >= minTribeRiotLevel)
            {
                // Math.Round rounds halves to even: a level of 90.4 gives 90 and 77.5 gives 78,
                // while 60 fails the default check and leaves Count alone.
                context.Count = (int) Math.Round(tribeRiotLevel);
                return true;
            }

            return false;
        }
    }
}
