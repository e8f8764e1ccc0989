/*
 * A triggered message service is a tickable with no members of its own.
 */
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Messages.Types.Triggered
{
    public interface ITriggeredMessageService : ITickable
    {
    }
}
