/*
 * Full contract of an event definition. It covers identity, type, window size, background, chain
 * membership and display flags, plus a check that decides whether the event may fire. Each of the
 * four options has a select method and a conditions check. Every check receives the same
 * environment, message context and chain context, so a definition reads game state through these
 * parameters.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Backgrounds;
using RALVALOR.Core.Models.Messages.Events.Chains;

namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    public interface IEventDefinition
    {
        EventId Id { get; }
        EventType Type { get; }
        EventWindowSize WindowSize { get; }
        BackgroundId BackgroundId { get; }
        EventChainId EventChainId { get; }
        int Cooldown { get; }
        bool FiresOnlyOnce { get; }
        bool ForcePause { get; }
        bool HasLore { get; }
        bool HasPreview { get; }

        bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext);

        /// <summary>
        /// Lists which of the four options the definition offers; the select and condition methods
        /// for unlisted options are still interface members and must be implemented.
        /// </summary>
        IEnumerable<EventOption> AvailableOptions { get; }
        /// <summary>
        /// Each select method also receives IEventEffects, the channel through which choosing that
        /// option changes the game.
        /// </summary>
        void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext);
        /// <summary>
        /// The option condition checks take the same arguments as ConditionsFulfilled and have no
        /// IEventEffects parameter, so evaluating them gives no handle for applying effects.
        /// </summary>
        bool OptionOneConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext);
        void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext);
        bool OptionTwoConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext);
        void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext);
        bool OptionThreeConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext);
        void OptionFourSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext);
        bool OptionFourConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext);
    }
}
