/*
 * A behaviour evaluates or aborts against a subject's Context; the contextualized variant ticks
 * and aborts with no context passed in.
 */
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree
{
    public interface IBehaviour<T> where T : class, ISubject
    {
        void Evaluate(Context<T> context);
        void Abort(Context<T> context);
    }
    
    public interface IContextualizedBehaviour : Time.ITickable
    {
        void Abort();
    }
}
