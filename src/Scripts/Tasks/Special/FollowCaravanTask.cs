/*
 * Builds the behaviour tree an agent runs while tied to a caravan. It checks the caravan's status
 * and whether the agent is on it, then chooses between idling, walking with the caravan, walking
 * to it, or ending the behaviour. GetBehaviour produces one tree shape. The two public fields
 * build it once each at type initialization and differ only in tree id and in the step labels
 * reported for each state.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Caravan;

namespace RALVALOR.Core.Tasks.Special
{
    public class FollowCaravanTask
    {
        /// <summary>
        /// The four step parameters only label which branch is active; the conditions and actions
        /// are the same for both caravan kinds.
        /// </summary>
        static INode<Agent> GetBehaviour(AgentBehaviourTreeId treeId, BehaviourStep waitingForOutpost, BehaviourStep waitingForCaravanToLeave, BehaviourStep followingCaravan, BehaviourStep goingToCaravan)
        {
            // As in a selector, branches are tried top to bottom and the first matching condition
            // wins, so order matters: the null check must come first because the third condition
            // reads caravan.Status without a null guard. Disappearing is already caught by the
            // second branch, so the third in effect fires only for WaitingForAgents. Example:
            // caravan Moving and agent not on it skips branch four and walks one pathfinding step
            // toward caravan.CurrentPosition. A status no condition names falls to the last
            // branch, which resets CurrentBehaviour to None; the disappearing branch idles without
            // resetting it.
            return new AgentTreeBuilder(treeId)
                  .Selector("FollowCaravan")
                  .Condition("Caravan has disappeared", context => context.Subject.CaravanToFollow == null)
                  .Do(waitingForOutpost, context => { context.Subject.CurrentBehaviour = BehaviourType.None; return Status.Success; })
                  .AndPerform(AgentAnimation.Idle).End()
                  .Condition("Caravan has arrived at destination and is disappearing", context => context.Subject.CaravanToFollow is { Status: CaravanStatus.Disappearing })
                  .Do(waitingForOutpost, _ => Status.Success)
                  .AndPerform(AgentAnimation.Idle).End()
                  .Condition("Is following caravan", context =>
                         { var caravan  = context.Subject.CaravanToFollow; var status = caravan.Status; return (status is CaravanStatus.WaitingForAgents or CaravanStatus.Disappearing) && caravan.AgentIsOnCaravan(context.Subject); })
                  .Do(waitingForCaravanToLeave, _ => Status.Success)
                  .AndPerform(AgentAnimation.Idle).End()
                  .Condition("Agent is at caravan and caravan is moving", context => context.Subject.CaravanToFollow is { Status: CaravanStatus.Moving or CaravanStatus.MovingToFire } caravan && caravan.AgentIsOnCaravan(context.Subject))
                  .Do(followingCaravan, _ => Status.Success)
                  .AndPerform(AgentAnimation.Walk).End()
                  .Condition("Is following caravan", context => context.Subject.CaravanToFollow is { Status: CaravanStatus.Moving or CaravanStatus.MovingToFire })
                  .Do(id: 2, followingCaravan, context => { var caravan = context.Subject.CaravanToFollow; var subject = context.Subject; var move = context.Environment.Pathfinding.NextTowards(caravan.CurrentPosition); if (move.HasValue) subject.Move(move.Value); return move; })
                  .AndPerform(AgentAnimation.Walk).End()
                  .Condition("Agent is not at caravan and caravan is waiting to leave", context => context.Subject.CaravanToFollow is { Status: CaravanStatus.WaitingForAgents } caravan && !caravan.AgentIsOnCaravan(context.Subject))
                  .Do(id: 3, goingToCaravan, context => { var caravan = context.Subject.CaravanToFollow; var subject = context.Subject; var move = context.Environment.Pathfinding.NextTowards(caravan.CurrentPosition); if (move.HasValue) subject.Move(move.Value); return move; })
                  .AndPerform(AgentAnimation.Walk).End()
                  .Do(BehaviourStep.None, context => { context.Subject.CurrentBehaviour = BehaviourType.None; return Status.Success; })
                  .AndPerform(AgentAnimation.Idle).End()
                  .Build();
        }

        public static readonly INode<Agent> OutpostCaravanFollowBehaviour = GetBehaviour(AgentBehaviourTreeId.FollowOutpostCaravan, BehaviourStep.FollowOutpostCaravan_WaitingAtOutpost, BehaviourStep.FollowOutpostCaravan_WaitingForCaravanToLeave, BehaviourStep.FollowOutpostCaravan_FollowingCaravan, BehaviourStep.FollowOutpostCaravan_GoingToCaravan);
        public static readonly INode<Agent> TradeCaravanFollowBehaviour  = GetBehaviour(AgentBehaviourTreeId.FollowTradeCaravan, BehaviourStep.FollowTradeCaravan_WaitingAtOutpost, BehaviourStep.FollowTradeCaravan_WaitingForCaravanToLeave, BehaviourStep.FollowTradeCaravan_FollowingCaravan, BehaviourStep.FollowTradeCaravan_GoingToCaravan);
    }
}
