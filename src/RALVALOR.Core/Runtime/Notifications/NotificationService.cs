/*
 * Tracks notifications built from blueprints. Each definition gets a blueprint whose extra
 * condition checks earlier notifications of the same definition. Showing a blueprint builds a
 * Notification with the next repository id and the current round, puts it at the front of a capped
 * active list and records it in the full history. Each tick drops active entries that should no
 * longer be displayed, and prunes history entries that can fire again once their cooldown and
 * display time are both over. Save rewrites the repository from the history, and Load rebuilds
 * both lists from it.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Messages.Notifications.Definitions;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Models.Messages.Notifications {
    public class NotificationService : IInitializable, INotificationService, IPersistenceService, Time.ITickable
    {
        [Inject]
        // ReSharper disable once UnassignedField.Local
        private IMessageEnvironment _messageEnvironment;
        
        private readonly INotificationRepository _repository;
        private readonly ITickService _tickService;
        private readonly IAgentService _agentService;
        private readonly INotificationActions _notificationActions;
        private readonly Dictionary<NotificationId, INotificationDefinition> _definitions;
            
        public IList<Notification> Notifications { get; } = new List<Notification>();

        public IReactiveCollection<INotification> ActiveNotifications { get; } = new ReactiveCollection<INotification>();
        
        [Inject]
        public NotificationService(INotificationRepository repository, IList<INotificationDefinition> definitions, ITickService tickService, IAgentService agentService, INotificationActions notificationActions)
        {
            _repository = repository;
            // ToDictionary throws if two definitions share an Id, so definition ids must be
            // unique.
            _definitions = definitions.ToDictionary(d => d.Id);
            _tickService = tickService;
            _agentService = agentService;
            _notificationActions = notificationActions;
        }
        
        public void ShowNotification(INotificationBlueprint notificationBlueprint)
        {
            var id = notificationBlueprint.Id;
            // The post-increment hands out the current NextId and advances the repository counter.
            // The indexer throws if the blueprint's Id has no definition.
            var notification = new Notification(
                _repository.NextId++,
                _definitions[id],
                _tickService.Tick.Round,
                notificationBlueprint.Context,
                _notificationActions
            );
                
            // Reset runs only after the blueprint's Context has already been passed to the
            // Notification constructor.
            notificationBlueprint.Reset();
            
            AddActiveNotification(notification);
        }

        public IList<INotificationBlueprint> NotificationBlueprints { get; private set; }

        public void Tick(Tick tick)
        {
            // ToArray takes a snapshot first, because removing items from a collection while
            // enumerating it would break the enumeration.
            ActiveNotifications.Where(notification => !notification.Definition.StillDisplay(tick.Round, notification.ShownAtTick))
                .ToArray()
                .ForEach(notification => ActiveNotifications.Remove(notification));
            // Entries whose definition fires only once are never pruned. They stay in the history,
            // so OtherNotificationConditions keeps returning false for that definition.
            this.Notifications.Where(n => !n.Definition.FiresOnlyOnce)
                .Where(n => n.Definition.CooldownOver(tick.Round, n.ShownAtTick))
                .Where(n => !n.Definition.StillDisplay(tick.Round, n.ShownAtTick))
                .ToArray()
                .ForEach(n => Notifications.Remove(n));
        }

        public void Initialize()
        {
            NotificationBlueprints = _definitions.Values.Select(definition =>
            {
                var blueprint = new NotificationBlueprint(
                    definition,
                    _messageEnvironment,
                    () => OtherNotificationConditions(definition)
                );
                blueprint.Initialize();
                return (INotificationBlueprint) blueprint;
            }).ToList();
        }
        
        private void AddActiveNotification(Notification notification)
        {
            // The newest notification goes to index 0, so the cap trims the oldest from the end.
            // For example, inserting a sixth item removes the one now at index 5.
            ActiveNotifications.Insert(0, notification);
            EnsureNotificationCap();
            
            // The history gets the notification even if the cap has already evicted it from the
            // active list.
            Notifications.Add(notification);
        }
        
        private void AddInactiveNotification(Notification notification)
        {
            Notifications.Add(notification);
        }

        private void EnsureNotificationCap()
        {
            while (ActiveNotifications.Count > 5)
            {
                ActiveNotifications.RemoveAt(ActiveNotifications.Count - 1);
            }
        }
        
        private bool OtherNotificationConditions(INotificationDefinition definition)
        {
            // All returns true on an empty sequence, so a definition never shown before passes.
            // Any earlier instance of a fire-once definition makes the result false. Otherwise
            // every earlier instance must be past its cooldown at the current round.
            return Notifications.Where(notification => notification.Definition.Id == definition.Id)
                .All(dto => !definition.FiresOnlyOnce && definition.CooldownOver(_tickService.Tick.Round, dto.ShownAtTick));
        }

        public void Save()
        {
            // The repository is cleared first, so it ends up holding exactly the current history.
            _repository.RemoveAll();
            Notifications.ForEach(n => _repository.Save(n.ToDto()));
        }

        public void Load()
        {
            // Stored entries whose definition id is no longer known are skipped, so the next Save
            // drops them.
            _repository.FindAll().Where(dto => _definitions.ContainsKey(dto.NotificationId)).ForEach(dto =>
            {
                if (_definitions[dto.NotificationId].StillDisplay(_tickService.Tick.Round, dto.ShownAtTick))
                {
                    // An agent that can no longer be found becomes null for Agent and is left out
                    // of the Agents list.
                    var context = new MessageContext
                    {
                        Agent = _agentService.FindById(dto.Context.Agent).OrElse(null),
                        Agents = dto.Context.Agents.Select(id => _agentService.FindById(id)).Where(agent => agent.IsPresent).Select(agent => agent.Value).ToList(),
                        Count = dto.Context.Count,
                        QuadrantId = dto.Context.QuadrantId,
                        Position = dto.Context.Position,
                        ResourceType = dto.Context.ResourceType,
                    };
                    var notification = new Notification(dto.Id, _definitions[dto.NotificationId], dto.ShownAtTick, context, _notificationActions);
                    AddActiveNotification(notification);
                }
                else
                {
                    // Notifications that have stopped displaying are restored with an empty
                    // context, only so that cooldown and fire-once checks still see them.
                    AddInactiveNotification(new Notification(dto.Id, _definitions[dto.NotificationId], dto.ShownAtTick, new MessageContext(), _notificationActions));
                }
            });
        }
    }
}
