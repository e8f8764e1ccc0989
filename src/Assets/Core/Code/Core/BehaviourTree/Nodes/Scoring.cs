/*
 * Scoring holds what a scored child reports: an optional score, whether its precondition holds,
 * and a callback to run when it scored but lost because that precondition failed.
 * ScoreSelectorNode reads HasScore, PreconditionFulfilled and Score to choose a child, then runs
 * the callback of the best child that failed its precondition. The context-taking FromScore
 * evaluates the precondition only when a score exists, because && short-circuits. It binds the
 * callback to failing the given behaviour on the context's subject.
 */
using System;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;

namespace RALVALOR.Core.BehaviourTree.Nodes
{
    public readonly struct Scoring
    {
        private readonly float? _score;
        private readonly Action _scoredButPreconditionFailedAction;

        public Scoring(float? score, bool preconditionFulfilled, Action scoredButPreconditionFailedAction)
        {
            _score = score;
            _scoredButPreconditionFailedAction = scoredButPreconditionFailedAction;
            PreconditionFulfilled = preconditionFulfilled;
        }

        public float Score {
            get {
                // Reading Score without a value throws, so callers check HasScore first.
                if (!_score.HasValue) throw new InvalidOperationException();
                return _score.Value;
            }
        }

        public bool HasScore => _score.HasValue;
        public bool PreconditionFulfilled { get; }

        /// <summary>
        /// One shared value with no score, a false precondition and an empty callback, which
        /// NoScore returns instead of building a new one each time.
        /// </summary>
        private static readonly Scoring NoScoreInstance = new Scoring(null, false, () => {});
        public void RunScoredButPreconditionFailedAction()
        {
            _scoredButPreconditionFailedAction();
        }

        public static Scoring NoScore()
        {
            return NoScoreInstance;
        }

        public static Scoring FromScore(float? score, bool preconditionFulfilled)
        {
            return new Scoring(score, preconditionFulfilled, () => {});
        }

        public static Scoring FromScore(float? score, Context<Agent> context, Func<Context<Agent>, bool> preconditionFulfilledFunc, BehaviourType behaviourToFail)
        {
            bool preconditionFulfilled = score.HasValue && preconditionFulfilledFunc(context);
            return new Scoring(score, preconditionFulfilled, () => context.Subject.FailBehaviour(behaviourToFail));
        }
    }
}
