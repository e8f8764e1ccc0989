/*
 * Keeps a subject busy for a computed number of evaluations, then hands control to its single
 * child. A tick counter is kept per subject id, so one node instance can charge several subjects
 * at once. The hook and the step fire only on the first tick of a charge. The charging action runs
 * on every tick before completion. Abort and Initialize both clear counters, so the next
 * evaluation starts a fresh charge.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree.Nodes {
    public class ChargingNode<T> : ParentNode<T>, IOnEvaluateNode<T>, IRunningNode<T> where T : class, ISubject {
        private readonly BehaviourStep _step;
        private readonly Func<Context<T>, int> _durationFunc;
        private readonly Action<Context<T>> _chargingAction;
        private readonly Func<Context<T>, int?> _allowInterruptionEveryFunc;
        private Action<Context<T>> _onEvaluateAction;

        /// <summary>
        /// Both dictionaries are keyed by subject id and filled lazily in Evaluate.
        /// </summary>
        private readonly IDictionary<int, int> _counts = new Dictionary<int, int>();
        private readonly IDictionary<int, Status> _statuses = new Dictionary<int, Status>();

        public ChargingNode(int id, BehaviourStep step, Func<Context<T>, int> durationFunc, Action<Context<T>> chargingAction, Func<Context<T>, int?> allowInterruptionEveryFunc) {
            Id = id;
            _step = step;
            _durationFunc = durationFunc;
            _chargingAction = chargingAction;
            _allowInterruptionEveryFunc = allowInterruptionEveryFunc;
        }

        private int _lastDuration = -1;

        public int Id { get; }

        public void SetCount(int id, int count) {
            _counts[id] = count;
        }

        public int GetCount(int id) {
            // The dictionary indexer throws KeyNotFoundException when the subject has no charge in
            // progress.
            return _counts[id];
        }

        public void SetDuration(int id, int duration) { /* already known */ }

        public int GetDuration(int id) {
            return -1;
        }

        public Status GetStatus(int id) {
            return _statuses[id];
        }

        public void SetStatus(int id, Status status) {
            _statuses[id] = status;
        }

        public void Initialize() {
            _counts.Clear();
        }

        /// <summary>
        /// Shows the duration from the latest evaluation, or -1 before the first one.
        /// </summary>
        public override string Name => $"T={_lastDuration}";

        public override Result<T> Evaluate(Context<T> context) {
            int id = context.Subject.Id;
            if (!_counts.ContainsKey(id))
                _counts[id] = 0;

            // The counter is 1 on the first tick of a charge.
            int count = ++_counts[id];
            int duration = _durationFunc.Invoke(context);
            if (duration <= 0) {
                throw new ArgumentException($"Duration must be greater than zero (parent={ParentNode.Name})");
            }
            // The interval is read on every tick, so it may change during a charge.
            int? allowInterruptionEvery = _allowInterruptionEveryFunc.Invoke(context);

            _lastDuration = duration;
            if (count == 1) {
                /* invoke only once at start */
                _onEvaluateAction?.Invoke(context);
                context.Subject.CurrentBehaviourStep = _step;
            }
            // Example: with duration 3, ticks 1 and 2 return a running status, and tick 3 removes
            // the counter and runs the child. With duration 1, the child runs on the very first
            // call, right after the hook and the step.
            if (count < duration) {
                _chargingAction.Invoke(context);

                Status status = Status.Running;
                // Example: with an interval of 2 and a duration of 5, ticks 2 and 4 report
                // RunningPossibleInterruption and ticks 1 and 3 report Running. An interval of 0
                // makes the modulo throw DivideByZeroException.
                if (allowInterruptionEvery != null && (count % allowInterruptionEvery.Value) == 0) {
                    status = Status.RunningPossibleInterruption;
                }
                _statuses[id] = status;
                return new Result<T>(this, status);
            }
            // The counter is removed before the child runs, so the next evaluation begins a new
            // charge and fires the hook and the step again.
            _counts.Remove(id);
            return Children[0].Evaluate(context);
        }

        public override void AddChild(INode<T> child) {
            if (Children.Count != 0) {
                throw new InvalidOperationException($"Node '{Name}' can only have one child");
            }
            base.AddChild(child);
        }

        public void OnEvaluate(Action<Context<T>> action) {
            _onEvaluateAction = action;
        }

        public override void Abort(Context<T> context) {
            int id = context.Subject.Id;
            // The next evaluation restarts at tick 1.
            _counts.Remove(id);
            base.Abort(context);
        }
    }
}
