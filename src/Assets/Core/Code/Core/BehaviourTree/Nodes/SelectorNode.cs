/*
 * Runs the children in order and returns the first result that is not Failure, so a Running or
 * Success result stops the remaining children. The node itself reports Failure only when every
 * child fails or there are no children.
 */
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree.Nodes
{
    public class SelectorNode<T> : ParentNode<T> where T : class, ISubject
    {
        public SelectorNode(string name)
        {
            Name = name;
        }

        public override string Name { get; }

        public override Result<T> Evaluate(Context<T> context)
        {
            for (int i = 0; i < Children.Count; i++) {
                var result = Children[i].Evaluate(context);
                if (result.Status != Status.Failure) {
                    return result;
                }
            }
            return new Result<T>(this, Status.Failure);
        }
    }
}
