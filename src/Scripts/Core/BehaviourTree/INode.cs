/*
 * A node evaluates a Context into a Result, links to its parent, and gets its abort handling from
 * IOnAbortNode.
 */
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree
{
    public interface INode<T> :
        IOnAbortNode<T> where T : class, ISubject
    {
        string Name { get; }
        
        Result<T> Evaluate(Context<T> context);

        IParentNode<T> ParentNode { get; set; }
        
        string FullName { get; }
    }
}
