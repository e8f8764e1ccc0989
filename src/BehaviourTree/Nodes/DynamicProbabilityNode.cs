/*
 * Supplies a probability computed from the context to a random selector, then passes evaluation
 * straight through to its single child. The explicit interface method caches the value it computes
 * so that Name can display it.
 */
using System;
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree.Nodes {
    public class DynamicProbabilityNode<T> : ParentNode<T>, IProbabilityNode<T> where T : class, ISubject {
        private readonly Func<Context<T>, float> _probabilityFunc;
        private float _lastProbability;

        public DynamicProbabilityNode(Func<Context<T>, float> probabilityFunc) {
            _probabilityFunc = probabilityFunc;
        }

        /// <summary>
        /// Shows 0 until the probability has been queried at least once.
        /// </summary>
        public override string Name => $"P={_lastProbability}";

        public override Result<T> Evaluate(Context<T> context) {
            return Children[0].Evaluate(context);
        }

        public override void AddChild(INode<T> child) {
            if (Children.Count != 0) {
                throw new InvalidOperationException($"Node '{Name}' can only have one child");
            }
            base.AddChild(child);
        }

        /// <summary>
        /// Reached only through an IProbabilityNode&lt;T&gt; reference, because the interface is
        /// implemented explicitly.
        /// </summary>
        float IProbabilityNode<T>.Probability(Context<T> context) {
            _lastProbability = _probabilityFunc(context);
            return _lastProbability;
        }
    }
}
