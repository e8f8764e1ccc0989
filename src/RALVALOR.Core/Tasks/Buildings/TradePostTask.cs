/*
 * Defines the behaviour tree a trade post worker runs, plus the check for whether the task applies
 * at all. Both use the same two conditions on the post's trade route. A cycle can start when the
 * route is enabled, started and not in progress, has a valid next trade, and its caravan is
 * preparing. A cycle is finished when the route is enabled and in progress, the caravan is
 * preparing again, and its current trade has reached the trade post end. The tree's selector tries
 * ending a finished cycle, then starting a new one, then walking to the post, and otherwise stands
 * idle.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.TradeRoutes;

namespace RALVALOR.Core.Tasks.Buildings
{
    /// <summary> The trade post worker starts a trade cycle when the route is started and ends it when the caravan is back. </summary>
    public static class TradePostTask
    {
        public static bool PreconditionFulfilled(Context<Agent> context) =>
            context.Environment.AssignedBuildings.IsInSight<TradePost>(tradePost =>
                CanStartTradeCycle(tradePost.TradeRoute) || IsTradeCycleFinished(tradePost.TradeRoute));

        private static bool CanStartTradeCycle(ITradeRoute tradeRoute) =>
            tradeRoute is { IsDisabled: false, Status: TradeRouteStatus.Started, InProgress: false }
            && tradeRoute.NextTrade.IsValid
            && tradeRoute.Caravan.Status == CaravanStatus.Preparing;

        /// <summary>
        /// The ?. makes a caravan with no current trade count as not finished.
        /// </summary>
        private static bool IsTradeCycleFinished(ITradeRoute tradeRoute) =>
            tradeRoute is { IsDisabled: false, InProgress: true }
            && tradeRoute.Caravan.Status == CaravanStatus.Preparing
            && tradeRoute.Caravan.CurrentTrade?.Status == TradeStatus.TradePostEnd;

        /// <summary>
        /// Because of the selector order, a finished cycle is ended before a new one can be started
        /// at the same post.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.TradePostTask)
            .Selector("Select")
                .IsOnAssignedBuilding<TradePost>((_, tradePost) => IsTradeCycleFinished(tradePost.TradeRoute))
                .Do(BehaviourStep.TradePost_EndingTheCurrentCycle, context =>
                {
                    context.Environment.AssignedBuildings.DoOn<TradePost>(tradePost => tradePost.TradeRoute.EndTradeCycle());

                    return Status.Success;
                })
                .AndPerform(AgentAnimation.Stand)
                .End()
                .IsOnAssignedBuilding<TradePost>((_, tradePost) => CanStartTradeCycle(tradePost.TradeRoute))
                .Do(BehaviourStep.TradePost_PreparingToLeave, context =>
                {
                    context.Environment.AssignedBuildings.DoOn<TradePost>(tradePost => tradePost.TradeRoute.StartTradeCycle());
                    // The worker's current behaviour is cleared after starting a cycle; the ending
                    // branch leaves it unchanged.
                    context.Subject.CurrentBehaviour = BehaviourType.None;

                    return Status.Success;
                })
                .AndPerform(AgentAnimation.Stand)
                .End()
                .IsAssignedBuildingInSight<TradePost>((_, tradePost) =>
                    CanStartTradeCycle(tradePost.TradeRoute) || IsTradeCycleFinished(tradePost.TradeRoute))
                .And(context => !context.Environment.AssignedBuildings.IsOn<TradePost>())
                .GoToAssignedBuilding<TradePost>(1, BehaviourStep.TradePost_GoingToTradePost)
                .End()
                .Condition("Else", _ => true)
                .Do(BehaviourStep.None, context =>
                {
                    // Reached when neither action applies or when the worker stands on the post
                    // without one; it clears the behaviour and stands.
                    context.Subject.CurrentBehaviour = BehaviourType.None;

                    return Status.Success;
                })
                .AndPerform(AgentAnimation.Stand)
                .End()
            .End()
            .Build();
    }
}
