/*
 * Builds behaviour trees for outpost caravans, using the Outpost caravan type as the sub-tree id.
 * The destination is the unblocked centre position of the caravan's destination quadrant, filtered
 * by PathExists. Followers wait in the FollowOutpostCaravan waiting step.
 */
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Caravan;

namespace RALVALOR.Core.CaravanBehaviour
{
    public class OutpostCaravanTreeBuilder : CaravanTreeBuilder<OutpostCaravan, OutpostCaravanTreeBuilder>
    {
        public OutpostCaravanTreeBuilder() : base((int)CaravanType.Outpost)
        {
        }

        protected override BehaviourStep WaitingForCaravanToLeaveBehaviourStep => BehaviourStep.FollowOutpostCaravan_WaitingForCaravanToLeave;

        protected override Position GetDestination(Context<OutpostCaravan> context)
        {
            return context.Environment.Quadrants.GetUnblockedCenterPosition(
                context.Subject.Destination,
                position => context.Environment.Pathfinding.PathExists(position));
        }

        /// <summary>
        /// Returns this builder so the chained base-class methods keep the concrete type.
        /// </summary>
        protected override OutpostCaravanTreeBuilder GetInstance() => this;
    }
}
