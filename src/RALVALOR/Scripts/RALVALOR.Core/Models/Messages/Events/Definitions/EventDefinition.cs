/*
 * Serializable base for event definitions, holding inspector-edited settings (background, window
 * size, cooldown, fire-once, pause, lore and preview flags) exposed through read-only properties.
 * Subclasses supply the id, type, chain id and the list of available options. Each of the four
 * options has a select handler that does nothing and a condition check that passes, so a subclass
 * overrides only the options it uses. The overall condition check also passes unless overridden.
 */
using System.Collections.Generic;
using UnityEngine;
using NaughtyAttributes;
using RALVALOR.Core.Models.Backgrounds;
using RALVALOR.Core.Models.Messages.Events.Chains;

namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    [System.Serializable]
    public abstract class EventDefinition : IEventDefinition
    {
        [SerializeField] private bool enabled = true;
        [SerializeField] private BackgroundId background;
        [SerializeField] private EventWindowSize windowSize = EventWindowSize.Medium;
        /// <summary>
        /// Cooldown and fire-once are hidden in the inspector when the definition is a follow-up
        /// event, that is, when it implements IScheduledEventDefinition; AllowNesting lets the
        /// NaughtyAttributes HideIf attribute work on this class when it is nested in another
        /// serialized object.
        /// </summary>
        [SerializeField] [HideIf("IsFollowUpEvent")] [AllowNesting]
        private int cooldown;
        [SerializeField] [HideIf("IsFollowUpEvent")] [AllowNesting]
        private bool firesOnlyOnce;
        [SerializeField] private bool forcePause;
        [SerializeField] private bool hasLore;
        [SerializeField] private bool hasPreview;

        public abstract EventId Id { get; }

        public abstract EventType Type { get; }

        public BackgroundId BackgroundId => background;
        public EventWindowSize WindowSize => windowSize;
        public bool IsEnabled => enabled;
        public int Cooldown => cooldown;
        public bool FiresOnlyOnce => firesOnlyOnce;
        public bool ForcePause => forcePause;
        public bool HasLore => hasLore;
        public bool HasPreview => hasPreview;

        public abstract EventChainId EventChainId { get; }

        /// <summary>
        /// Named as a string in the HideIf attributes above, so renaming it breaks the inspector
        /// condition.
        /// </summary>
        private bool IsFollowUpEvent => this is IScheduledEventDefinition;

        /// <summary>
        /// Returns true by default so an event with no preconditions stays eligible; subclasses
        /// override it to gate the event.
        /// </summary>
        public virtual bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext) =>
            true;

        /// <summary>
        /// Option handlers receive the effects interface to apply results; left unoverridden,
        /// choosing the option changes nothing.
        /// </summary>
        public virtual void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) { }

        public virtual bool OptionOneConditionsMet(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventChainContext eventChainContext) => true;

        public virtual void OptionTwoSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) { }

        public virtual bool OptionTwoConditionsMet(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventChainContext eventChainContext) => true;

        public virtual void OptionThreeSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) { }

        public virtual bool OptionThreeConditionsMet(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventChainContext eventChainContext) => true;

        public virtual void OptionFourSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext) { }

        public virtual bool OptionFourConditionsMet(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventChainContext eventChainContext) => true;

        public abstract IEnumerable<EventOption> AvailableOptions { get; }
    }
}
