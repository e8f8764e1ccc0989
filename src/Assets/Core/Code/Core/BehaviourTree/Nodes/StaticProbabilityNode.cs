/*
 * Wraps exactly one child and gives it a fixed weight that a probability-based parent reads
 * through IProbabilityNode. Evaluating just delegates to that child, and the weight ignores the
 * context.
 */
using System;
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree.Nodes
{
    public class StaticProbabilityNode<T> : ParentNode<T>, IProbabilityNode<T> where T : class, ISubject
    {
        private readonly float _probability;

        public StaticProbabilityNode(float probability)
        {
            _probability = probability;
        }

        public override string Name => $"P={_probability}";

        public override Result<T> Evaluate(Context<T> context)
        {
            return Children[0].Evaluate(context);
        }

        public override void AddChild(INode<T> child)
        {
            // A second AddChild throws, so Children[0] in Evaluate is the only child; Evaluate
            // assumes one has already been added.
            if (Children.Count != 0) {
                throw new InvalidOperationException("Node '" + Name + "' can only have one child");
            }
            base.AddChild(child);
        }

        float IProbabilityNode<T>.Probability(Context<T> context)
        {
            return _probability;
        }
    }
}
