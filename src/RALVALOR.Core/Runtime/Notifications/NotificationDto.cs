/*
 * Serializable save form of a shown notification: its running id, the definition id, the tick it
 * was shown and its context DTO. Private SerializeField fields let Unity serialize the data while
 * the public properties stay read-only.
 */
using System;
using RALVALOR.Core.Models.Messages.Notifications.Definitions;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Notifications {
    [Serializable]
    public class NotificationDto : IDto<int>
    {
        /// <summary>
        /// This int is the repository key, separate from notificationId, which names the
        /// definition.
        /// </summary>
        [SerializeField] private int id;
        [SerializeField] private NotificationId notificationId;
        [SerializeField] private int shownAtTick;
        [SerializeField] private MessageContextDto context;

        public NotificationDto()
        {
            
        }
        
        public NotificationDto(int id, NotificationId notificationId, int shownAtTick, MessageContextDto context)
        {
            this.id = id;
            this.notificationId = notificationId;
            this.shownAtTick = shownAtTick;
            this.context = context;
        }

        public int Id => id;

        public NotificationId NotificationId => notificationId;

        public int ShownAtTick => shownAtTick;

        public MessageContextDto Context => context;
    }
}
