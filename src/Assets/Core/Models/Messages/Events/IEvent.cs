/*
 * A live event seen as a triggered message. It wraps its definition and reports whether its own
 * conditions and its overall conditions hold. It evaluates each option into a display outcome,
 * lists the effects of each option, and accepts a chosen option while exposing OnOptionChosen.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.Messages.Events.Definitions.Effects;
using RALVALOR.Core.Models.Messages.Types.Triggered;

namespace RALVALOR.Core.Models.Messages.Events
{
    public interface IEvent : ITriggeredMessage
    {
        event EventOptionChosenHandler OnOptionChosen;
        IEventDefinition EventDefinition { get; }
        bool ConditionsFulfilled { get; }
        bool EventConditionsFulfilled { get; }
        void ChooseOption(EventOption option);
        IEnumerable<IEventEffect> GetEffects(EventOption option);
        /// <summary>
        /// Tells whether the event includes a stage involving agents.
        /// </summary>
        bool HasAgentsStage { get; }
        EventOptionConditionEvaluationResult EvaluateOptionCondition(EventOption option);
    }

    /// <summary>
    /// Handlers get no arguments, so they must hold the event itself to inspect it.
    /// </summary>
    public delegate void EventOptionChosenHandler();
}
