/*
 * A node with its own Id and an Initialize step; it stores a count, a duration and a Status for
 * each integer id, each with a setter and a getter.
 */
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree
{
    public interface IRunningNode<T> : INode<T>
        where T : class, ISubject
    {
        void Initialize();
        int Id { get; }
        void SetCount(int id, int count);
        int GetCount(int id);
        void SetDuration(int id, int duration);
        int GetDuration(int id);
        Status GetStatus(int id);
        void SetStatus(int id, Status status);
    }
}
