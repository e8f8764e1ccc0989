/*
 * Adds caravan-specific conditions and actions to the behaviour-tree builder, and each one returns
 * TK so calls chain fluently on the concrete builder. Subclasses supply the destination position
 * and the step their followers take while waiting. The conditions test the caravan's position and
 * pathfinding against that destination, and the moves delegate to Pathfinding.NextTowards. The
 * leave sequence runs PrepareToLeave, then WaitForAgentsAndStartMoving, which starts the caravan
 * only once every agent stands in that waiting step.
 */
using System;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.CaravanBehaviour
{
    public abstract class CaravanTreeBuilder<T, TK> : TreeBuilder<T, TK> where T : Caravan where TK : CaravanTreeBuilder<T, TK>
    {
        protected CaravanTreeBuilder(int subTreeId) : base(subTreeId)
        {
        }

        /// <summary> The step of the agents following the caravan while they are on it and wait for it to leave. </summary>
        protected abstract BehaviourStep WaitingForCaravanToLeaveBehaviourStep { get; }

        /// <summary>
        /// IsAtDestination and DestinationInSight both fail on a null result, so null means the
        /// caravan has no usable destination.
        /// </summary>
        protected abstract Position GetDestination(Context<T> context);

        public TK AndPerform(OxAnimation animation)
        {
            // Plays the animation on the caravan's ox through OnEvaluate.
            return OnEvaluate(context => context.Subject.Ox.PerformAnimation(animation));
        }

        public TK DestinationQuadrantUnavailable()
        {
            // This reads the quadrant stored as the subject's Destination, not the position
            // returned by GetDestination.
            return Condition("Destination quadrant is unavailable",
                context => context.Environment.Quadrants.GetStatus(context.Subject.Destination).IsUnavailable());
        }

        public TK IsAtDestination()
        {
            // The predicate always passes here, so only the position comparison decides the
            // result.
            return IsAtDestination(_ => true);
        }

        public TK IsAtDestination(Func<Context<T>, bool> fn)
        {
            return Condition("Is at destination", context =>
            {
                var destination = GetDestination(context);
                // A null destination short-circuits to false before Equals runs. The extra
                // predicate runs only when the caravan stands exactly on the destination.
                return destination != null && context.Subject.CurrentPosition.Equals(destination) && fn(context);
            });
        }

        public TK DestinationInSight()
        {
            return Condition("Destination is in sight", context =>
            {
                var destination = GetDestination(context);
                // In sight here means a path to the destination exists; no distance is checked.
                return destination != null && context.Environment.Pathfinding.PathExists(destination);
            });
        }

        public TK MoveToDestination(int priority, BehaviourStep behaviourStep)
        {
            // The destination is recomputed on every evaluation rather than fixed when the tree is
            // built.
            return GoTo(priority, behaviourStep, context => context.Environment.Pathfinding.NextTowards(GetDestination(context)));
        }

        public TK MoveToQuadrant(int priority, BehaviourStep behaviourStep, QuadrantId quadrantId)
        {
            // The target is the quadrant position chosen by GetUnblockedCenterPosition, which is
            // given PathExists as its filter.
            return GoTo(priority, behaviourStep, context => context.Environment.Pathfinding.NextTowards(
                context.Environment.Quadrants.GetUnblockedCenterPosition(quadrantId, position => context.Environment.Pathfinding.PathExists(position))));
        }

        public TK StopMoving(BehaviourStep behaviourStep)
        {
            return Do(behaviourStep, context =>
            {
                context.Subject.StopMoving();
                // This step always succeeds once the caravan has been told to stop.
                return Status.Success;
            });
        }

        public TK PrepareToLeave(BehaviourStep behaviourStep)
        {
            return Do(behaviourStep, context =>
            {
                context.Subject.PrepareToMove();
                return Status.Success;
            });
        }

        public TK WaitForAgentsAndStartMoving(BehaviourStep behaviourStep)
        {
            return Do(behaviourStep, context =>
            {
                // All returns true on an empty agent list, so a caravan with no agents starts
                // moving at once.
                if (context.Subject.Agents.All(agent => agent.CurrentBehaviourStep == WaitingForCaravanToLeaveBehaviourStep))
                {
                    context.Subject.StartMoving();
                }
                // The step succeeds even when the caravan did not start, so it never fails the
                // tree.
                return Status.Success;
            });
        }
    }
}
