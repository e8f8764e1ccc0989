using System;
using System.Collections.Generic;
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree.Nodes
{
    /// <summary>
    /// This node is used when an behaviour step starts and takes a certain amount of game ticks until it is done.
    /// How many game ticks it takes is determined by the <i>startingFunction</i>.
    /// </summary>
    public class OngoingNode<T> : Node<T>, IOnEvaluateNode<T>, IRunningNode<T> where T : class, ISubject
    {
        public int Id { get; }
        private readonly BehaviourStep _step;
        private readonly Func<Context<T>, IRunning> _startingFunction;
        private Action<Context<T>> _onEvaluateAction;
        private readonly IDictionary<int, int> _counts = new Dictionary<int, int>();
        private readonly IDictionary<int, int> _durations = new Dictionary<int, int>();

        public OngoingNode(int id, BehaviourStep step, Func<Context<T>, IRunning> startingFunction)
        {
            Id = id;
            _step = step;
            Name = step.ToString();
            _startingFunction = Wrap(startingFunction);
        }

        public void SetCount(int id, int count)
        {
            _counts[id] = count;
        }

        public int GetCount(int id)
        {
            return _counts[id];
        }

        public void SetDuration(int id, int duration)
        {
            _durations[id] = duration;
        }

        public int GetDuration(int id)
        {
            return _durations[id];
        }

        public Status GetStatus(int id)
        {
            return Status.Running;
        }

        public void SetStatus(int id, Status status)
        {
            // Does not do anything since running nodes always are in running state
        }

        public void Initialize()
        {
            _counts.Clear();
            _durations.Clear();
        }

        public override string Name { get; }

        public override Result<T> Evaluate(Context<T> context)
        {
            var subject = context.Subject;
            int id = subject.Id;
            if (!_durations.ContainsKey(id)) {
                _onEvaluateAction?.Invoke(context);
                subject.CurrentBehaviourStep = _step;
                var startingResult = _startingFunction(context);
                // When the result is null, we don't need to count, just return success
                if (startingResult == null) {
                    return new Result<T>(this, Status.Success);
                }
                _durations[id] = startingResult.Duration;
            }
            int duration = _durations[id];
            if (!_counts.ContainsKey(id)) {
                _counts[id] = 0;
            }
            _counts[id] += 1;
            if (_counts[id] < duration) {
                return new Result<T>(this, Status.Running);
            }
            _counts.Remove(id);
            _durations.Remove(id);
            return new Result<T>(this, Status.Success);
        }

        public void OnEvaluate(Action<Context<T>> action)
        {
            _onEvaluateAction = action;
        }
    }
}
