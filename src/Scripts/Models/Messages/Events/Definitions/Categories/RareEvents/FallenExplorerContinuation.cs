/*
 * Follow-up message of the FallenExplorer chain, reached when option four of FallenExplorer
 * schedules it. It derives from EventDefinition and implements IScheduledEventDefinition rather
 * than using the weighted base, and its single option applies no effect.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Messages.Events.Chains;
using UnityEngine.Localization;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [System.Serializable]
    public class FallenExplorerContinuation : EventDefinition, IScheduledEventDefinition
    {
        public override EventId Id => EventId.FallenExplorerContinuation;
        public override EventType Type => EventType.Regular;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One };
        public override EventChainId EventChainId => EventChainId.FallenExplorer;

        /// <summary>
        /// Acknowledgement only: the empty body leaves every game state untouched.
        /// </summary>
        public override void OptionOneSelect(
            IMessageEnvironment environment,
            IMessageContext context,
            IEventEffects effects,
            IEventChainContext eventChainContext)
        {
        }
    }
}
