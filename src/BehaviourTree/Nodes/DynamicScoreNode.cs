/*
 * Scored branch under a score selector. Score computes a Scoring from the context. Evaluate runs
 * the hook and then delegates to the single child. Only a Scoring that has a score updates the
 * cached value that Name displays.
 */
using System;
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree.Nodes {
    public class DynamicScoreNode<T> : ParentNode<T>, IScoreNode<T> where T : class, ISubject {
        private readonly string _name;
        private readonly Func<Context<T>, Scoring> _scoringFunc;
        private readonly Action<Context<T>> _onEvaluate;
        private float _lastScore;

        public DynamicScoreNode(string name, Func<Context<T>, Scoring> scoringFunc, Action<Context<T>> onEvaluate) {
            _name = name;
            _scoringFunc = scoringFunc;
            _onEvaluate = onEvaluate;
        }

        /// <summary>
        /// A Scoring without a score leaves the previous value here, or 0 before any score.
        /// </summary>
        public override string Name => $"{_name} [score={_lastScore}]";

        public override Result<T> Evaluate(Context<T> context) {
            // The hook runs on every evaluation, and it is not null-checked.
            _onEvaluate(context);
            return Children[0].Evaluate(context);
        }

        public override void AddChild(INode<T> child) {
            if (Children.Count != 0) {
                throw new InvalidOperationException($"Node '{Name}' can only have one child");
            }
            base.AddChild(child);
        }

        public Scoring Score(Context<T> context) {
            Scoring scoring = _scoringFunc(context);
            if (scoring.HasScore) {
                _lastScore = scoring.Score;
            }
            return scoring;
        }
    }
}
