/*
 * An implementer exposes a read-only integer Duration.
 */
namespace RALVALOR.Core.BehaviourTree
{
    public interface IRunning
    {
        int Duration { get; }
    }
}
