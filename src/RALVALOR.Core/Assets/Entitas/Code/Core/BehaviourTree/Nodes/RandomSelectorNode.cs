using System;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Util.Randomness;
using Random = RALVALOR.Core.Util.Randomness.Random;

namespace RALVALOR.Core.BehaviourTree.Nodes
{
    /// <summary>
    /// This node takes a random child by its config. Math:
    /// - Sum up the probabilities of all nodes. For instance:
    ///     Node 1.0: 1.0
    ///     Node 1.1: 2.0
    ///     Node 1.2: 3.0
    ///     ===
    ///       Sum: 6.0
    /// - Then a random number r between zero and the sum is picked. For instance: 2.52...
    /// - Now a concrete step is determined by going through the nodes while decreasing r by the value a node has:
    ///     1. r = 2.52 > 1.0 (of Node 1.0) -> decrease by node probability: r = r - 1.0 = 1.52
    ///     2. r = 1.52 <= 2.0 (of Node 1.1) -> execute Node 1.1!
    /// - The pick r is uniformly distributed, the Node is picked when r hits the value of a node.
    /// - Thus, the following hit intervals result according the base and current probability:
    ///     Node 1.0: 1.0 / 6.0 = 0.17
    ///     Node 1.1: 2.0 / 6.0 = 0.33
    ///     Node 1.2: 3.0 / 6.0 = 0.5
    /// </summary>
    public class RandomSelectorNode<T> : ParentNode<T> where T : class, ISubject
    {
        public RandomSelectorNode(string name)
        {
            Name = name;
        }

        public override string Name { get; }

        public override Result<T> Evaluate(Context<T> context)
        {
            var probabilityNodes = Children.Select(child => (IProbabilityNode<T>) child).ToList();
            float start = 0.0f;
            float end = probabilityNodes.Select(child => child.Probability(context)).Sum();
            float p = Random.Range(start, end);
            float j = 0.0f;
            for (int i = 0; i < probabilityNodes.Count; ++i) {
                var child = probabilityNodes[i];
                j += child.Probability(context);
                if (j >= p) {
                    return child.Evaluate(context);
                }
            }
            throw new InvalidOperationException();
        }

        public override void AddChild(INode<T> child)
        {
            if (!(child is IProbabilityNode<T>)) {
                throw new InvalidOperationException("Child must implement IProbabilityNode");
            }
            base.AddChild(child);
        }
    }
}
