/*
 * A parent node whose float probability is computed from a Context.
 */
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree
{
    public interface IProbabilityNode<T> :
        IParentNode<T>
        where T : class, ISubject
    {
        float Probability(Context<T> context);
    }
}
