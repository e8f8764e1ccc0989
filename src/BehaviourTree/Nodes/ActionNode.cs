/*
 * Wraps a delegate as a leaf node. Each evaluation runs the optional hook, then the delegate, then
 * records the step on the subject, and reports the delegate's status unchanged.
 */
using System;
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree.Nodes {
    public class ActionNode<T> : Node<T>, IOnEvaluateNode<T> where T : class, ISubject {
        private readonly Func<Context<T>, Status> _fn;
        private Action<Context<T>> _onEvaluateAction;
        /// <summary>
        /// Nullable, but the only constructor always assigns it.
        /// </summary>
        private BehaviourStep? _step;

        public ActionNode(BehaviourStep step, Func<Context<T>, Status> fn) {
            Name = step.ToString();
            _step = step;
            _fn = fn;
        }

        public override string Name { get; }

        public override Result<T> Evaluate(Context<T> context) {
            _onEvaluateAction?.Invoke(context);
            // The step is written after the delegate returns, so the delegate still sees the
            // subject's previous step.
            Status status = _fn(context);
            if (_step != null) {
                context.Subject.CurrentBehaviourStep = _step.Value;
            }
            return new Result<T>(this, status);
        }

        /// <summary>
        /// Replaces any earlier hook, because a node keeps only one.
        /// </summary>
        public void OnEvaluate(Action<Context<T>> action) {
            _onEvaluateAction = action;
        }
    }
}
