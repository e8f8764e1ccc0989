/*
 * Builds the behaviour tree that drives an outpost caravan and hands it to the base Behaviour
 * class. The root selector tries its branches in the order written. Returning to the camp comes
 * first whenever the destination quadrant is unavailable. After that come the fire, arrival and
 * travel branches, which check the caravan's status. A final always-true branch makes the caravan
 * stand idle.
 */
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.CaravanBehaviour.Behaviours
{
    public class OutpostCaravanBehaviour : Behaviour<OutpostCaravan>
    {
        /// <summary>
        /// The tree is built by the static BuildTree and passed to the base constructor, so each
        /// instance gets its own tree.
        /// </summary>
        public OutpostCaravanBehaviour() : base(BuildTree())
        {
        }

        /// <summary>
        /// Branch order matters. A branch placed higher shadows the ones below it, so a caravan
        /// that is moving to its destination never reaches "Traveling to destination" if
        /// "Disappearing" or the fire branches match first.
        /// </summary>
        private static INode<OutpostCaravan> BuildTree() =>
            new OutpostCaravanTreeBuilder()
                .Selector("Outpost Caravan Behaviour")
                    .DestinationQuadrantUnavailable()
                        .And(context =>
                            Equals(context.Subject.CurrentPosition, context.Environment.Quadrants.GetUnblockedCenterPosition(QuadrantId.Center, position => context.Environment.Pathfinding.PathExists(position))))
                            .Do(BehaviourStep.OutpostCaravan_ReturningToTheCamp,
                                context =>
                                {
                                    // This branch and the next one test the same computed
                                    // camp-center position, once with Equals and once with
                                    // !Equals. So when the destination is unavailable, exactly one
                                    // of them applies: unload here, or keep moving toward the
                                    // center.
                                    context.Subject.TransferResourcesToStorage(QuadrantId.Center);
                                    // Resources are moved into the center quadrant's storage
                                    // before the caravan is marked as having reached its final
                                    // destination there.
                                    context.Subject.FinalDestinationReached(QuadrantId.Center);
                                    return Status.Success;
                                })
                    .End()
                    .DestinationQuadrantUnavailable()
                        .And(context =>
                            !Equals(context.Subject.CurrentPosition, context.Environment.Quadrants.GetUnblockedCenterPosition(QuadrantId.Center, position => context.Environment.Pathfinding.PathExists(position))))
                            .MoveToQuadrant(4, BehaviourStep.OutpostCaravan_ReturningToTheCamp, QuadrantId.Center)
                    .End()
                    .Condition("Disappearing", context => context.Subject.Status == CaravanStatus.Disappearing)
                        .Do(BehaviourStep.OutpostCaravan_ArrivedAtTheOutpost)
                        .AndPerform(OxAnimation.Stand)
                    .End()
                    .Condition("Is at fire", context => context.Subject.CurrentPosition.Equals(context.Subject.FirePosition))
                        .Do(BehaviourStep.OutpostCaravan_ArrivedAtTheOutpost, context =>
                        {
                            // Arriving at the fire ends the trip at the caravan's own Destination,
                            // not at the camp center.
                            context.Subject.FinalDestinationReached(context.Subject.Destination);
                            return Status.Success;
                        })
                    .End()

                    .Condition("Move towards fire", context => context.Subject.Status == CaravanStatus.MovingToFire)
                        .GoTo(2, BehaviourStep.OutpostCaravan_GoingToFire, context =>
                        {
                            // The next step toward the fire position is asked from pathfinding on
                            // every tick. A changed fire position is picked up on the following
                            // tick.
                            var firePosition = context.Subject.FirePosition;
                            return context.Environment.Pathfinding.NextTowards(firePosition);
                        })
                    .End()
                    .Condition("Waiting for fire", context => context.Subject.Status == CaravanStatus.WaitingForFire)
                        .Do(BehaviourStep.OutpostCaravan_WaitingForFire)
                        .AndPerform(OxAnimation.Stand)
                    .End()

                    .IsAtDestination()
                        .StopMoving(BehaviourStep.OutpostCaravan_TravellingToTheOutpost)
                        .AndPerform(OxAnimation.Stand)
                    .End()

                    .Condition("Traveling to destination", context => context.Subject.Status == CaravanStatus.Moving)
                        .MoveToDestination(3, BehaviourStep.OutpostCaravan_TravellingToTheOutpost)
                        .AndPerform(OxAnimation.Walk)
                    .End()

                    .Condition("Waiting for agents", context => context.Subject.Status == CaravanStatus.WaitingForAgents)
                        .WaitForAgentsAndStartMoving(BehaviourStep.OutpostCaravan_WaitingForAgents)
                        .AndPerform(OxAnimation.Stand)
                    .End()

                    .Condition("Preparing", context => context.Subject.Status == CaravanStatus.Preparing)
                        .PrepareToLeave(BehaviourStep.OutpostCaravan_TravellingToTheOutpost)
                        .AndPerform(OxAnimation.Stand)
                    .End()
                    .Condition("else", _ => true)
                        .Do(BehaviourStep.None)
                        .AndPerform(OxAnimation.Stand)
                    .End()
                .End()
                .Build();
    }
}
