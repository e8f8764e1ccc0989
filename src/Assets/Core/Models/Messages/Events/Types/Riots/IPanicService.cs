/*
 * Panic service initialised through Zenject's IInitializable that announces the end of a panic
 * through OnPanicEnded.
 */
using Zenject;

namespace RALVALOR.Core.Models.Messages.Events.Types.Riots
{
    public interface IPanicService : IInitializable
    {
        event PanicEndedHandler OnPanicEnded;
    }

    public delegate void PanicEndedHandler();
}
