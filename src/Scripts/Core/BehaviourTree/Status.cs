/*
 * The outcomes a node reports: success, failure, running, or running with a possible interruption.
 */
namespace RALVALOR.Core.BehaviourTree
{
    public enum Status
    {
        Success,
        Failure,
        Running,
        RunningPossibleInterruption
    }
}
