/*
 * Event definition tied to a disaster type, with a hook that ends that disaster through the event
 * effects.
 */
using RALVALOR.Core.Models.Disasters;

namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    public interface IDisasterEventDefinition : IEventDefinition
    {
        DisasterType DisasterType { get; }
        void EndDisaster(IEventEffects eventEffects);
    }
}
