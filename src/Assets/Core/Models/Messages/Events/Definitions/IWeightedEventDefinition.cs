/*
 * Event definition with an integer weight, a common-or-rare category, and a negative, neutral,
 * positive or disaster type.
 */
using RALVALOR.Core.Models.Messages.Events.Types.Regular;

namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    public interface IWeightedEventDefinition : IEventDefinition
    {
        int Weight { get; }
        RegularEventCategory Category { get; }
        RegularEventType RegularEventType { get; }
    }
}
