/*
 * Asks every child for a Scoring and evaluates the highest-scoring child whose precondition holds.
 * If a child that failed its precondition outscored that winner, its failure callback runs first.
 * Children without a score are skipped, and on ties the earlier child is kept, because only a
 * strictly greater score replaces the current best.
 */
using System;
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree.Nodes
{
    public class ScoreSelectorNode<T> : ParentNode<T> where T : class, ISubject
    {
        public ScoreSelectorNode(string name)
        {
            Name = name;
        }

        public override string Name { get; }

        public override Result<T> Evaluate(Context<T> context)
        {
            float maxScore = float.MinValue;
            float maxScoreWithPreconditionFailed = float.MinValue;
            Scoring? bestScoringWithPreconditionFailed = default;
            INode<T> child = null;
            // Example with A=5 fulfilled, B=8 failed and C=7 fulfilled, in that order: A sets
            // maxScore to 5. B beats both maxima and becomes the failed candidate at 8. C raises
            // maxScore to 7, but 7 is not above 8, so B's callback runs before C is evaluated.
            for (int i = 0; i < Children.Count; ++i) {
                var currentChild = Children[i];
                // The cast cannot fail, because AddChild admits only IScoreNode children.
                var score = ((IScoreNode<T>) currentChild).Score(context);

                if (!score.HasScore) continue;

                if (score.PreconditionFulfilled) {
                    if (score.Score > maxScore) {
                        maxScore = score.Score;
                        child = currentChild;
                        // A fulfilled score above the best failed score drops that candidate,
                        // since it no longer outscores the chosen child.
                        if (score.Score > maxScoreWithPreconditionFailed) {
                            bestScoringWithPreconditionFailed = null;
                        }
                    }
                }
                else if (score.Score > maxScoreWithPreconditionFailed && score.Score > maxScore)
                {
                    maxScoreWithPreconditionFailed = score.Score;
                    bestScoringWithPreconditionFailed = score;
                }
            }
            // Thrown whenever no child has a score with a fulfilled precondition, which includes
            // having no children or only failed-precondition scores.
            if (child == null) {
                throw new ArgumentException("One child of " + Name + " must have a score");
            }
            bestScoringWithPreconditionFailed?.RunScoredButPreconditionFailedAction();
            return child.Evaluate(context);
        }

        public override void AddChild(INode<T> child)
        {
            if (!(child is IScoreNode<T>)) {
                throw new InvalidOperationException("Child must implement IScoreNode");
            }
            base.AddChild(child);
        }
    }
}
