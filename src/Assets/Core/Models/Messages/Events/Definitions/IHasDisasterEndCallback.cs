/*
 * Callback contract for a definition that reacts when its disaster type ends, receiving event
 * effects to act with.
 */
using RALVALOR.Core.Models.Disasters;

namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
    public interface IHasDisasterEndCallback
    {
        void OnDisasterEnd(IEventEffects effects);
        DisasterType DisasterType { get; }
    }
}
