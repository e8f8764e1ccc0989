/*
 * A parent node that computes a Scoring, a type from the Nodes namespace, from a Context.
 */
using RALVALOR.Core.BehaviourTree.Nodes;
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree
{
    public interface IScoreNode<T> :
        IParentNode<T>
        where T : class, ISubject
    {
        Scoring Score(Context<T> context);
    }
}
