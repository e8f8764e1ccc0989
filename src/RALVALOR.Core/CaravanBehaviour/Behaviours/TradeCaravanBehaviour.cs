/*
 * Defines the per-tick decision tree for a trade caravan as an ordered selector of condition and
 * action branches, built once in the constructor. The first branches handle a disabled route and
 * quadrants that became abandoned or destroyed: they send the caravan to the center quadrant and
 * unload it there. The middle branches cover waiting at the trade post, agents boarding, and one
 * goods transfer per trade status, each advancing the trade status afterwards. The last branches
 * walk the caravan toward its destination, with a priority and step that depend on the trade
 * status, and an always-true branch leaves it standing otherwise.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.BehaviourTree.NodeBuilding;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.TradeRoutes;
using Status = RALVALOR.Core.BehaviourTree.Status;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.CaravanBehaviour.Behaviours
{
    [UsedImplicitly]
    public class TradeCaravanBehaviour : Behaviour<TradeCaravan>
    {
        /// <summary>
        /// Each instance builds its own tree. BuildTree is static because the arguments of a base
        /// constructor call cannot use instance members.
        /// </summary>
        public TradeCaravanBehaviour() : base(BuildTree())
        {
        }

        private static INode<TradeCaravan> BuildTree()
        {
            // Branch order matters: the selector checks branches from top to bottom. The
            // disabled-route and unavailable-quadrant branches therefore override every trade-post
            // and movement branch. The three DestinationInSight branches go from the most to the
            // least specific status filter, so the last one catches any moving caravan the other
            // two reject.
            return new TradeCaravanTreeBuilder()
                .Selector("Trade Caravan Behaviour")
                    // Ignores quadrant load back behavior
                    .Condition(
                        "Trade route is disabled",
                        context => context.Subject.TradeRoute.IsDisabled)
                    .Do(
                        step: BehaviourStep.TradeCaravan_ReturningToTheCamp,
                        fn: _ => Status.Success)
                    .End()

                    // Wait until quadrant becomes available
                    // Causes for undestroyed quadrant:
                    //   * Released by invaders, destination quadrant is unavailable
                    //   * Released by invaders, origin quadrant is unavailable
                    .Condition(
                        "Either destination quadrant or origin quadrant is unavailable, is at center quadrant",
                        context =>
                        {
                            // The caravan counts as stranded when either its destination quadrant
                            // or the quadrant it currently stands in is abandoned or destroyed.
                            var destinationQuadrantId = context.Subject.Destination;
                            var currentQuadrantId = context.Subject.QuadrantId;
                            var tradeIsInProgress = context.Subject.TradeRoute.InProgress;
                            var currentPosition = context.Subject.CurrentPosition;
                            // The status variable is reused for both quadrants; only Abandoned and
                            // Destroyed count as inactive, and every other status is treated as
                            // usable.
                            var status = context.Environment.Quadrants.GetStatus(destinationQuadrantId);
                            var isDestinationQuadrantInactive = status == QuadrantStatus.Abandoned || status == QuadrantStatus.Destroyed;
                            status = context.Environment.Quadrants.GetStatus(currentQuadrantId);
                            var isCurrentQuadrantInactive = status == QuadrantStatus.Abandoned || status == QuadrantStatus.Destroyed;
                            // The center position is whatever GetUnblockedCenterPosition returns
                            // for the center quadrant with a path-exists predicate. Being at
                            // center below means equality with exactly that position, not merely
                            // standing somewhere in the center quadrant.
                            var centerPosition = context.Environment.Quadrants.GetUnblockedCenterPosition(
                                QuadrantId.Center,
                                position => context.Environment.Pathfinding.PathExists(position));

                            // Example: destination Destroyed, current quadrant active, route
                            // enabled, trade in progress and caravan on the center position gives
                            // true. The same caravan one tile away fails here and matches the next
                            // branch. With no trade in progress, both branches fail and evaluation
                            // continues down to the trade-post branches.
                            return ((isDestinationQuadrantInactive || isCurrentQuadrantInactive) && Equals(
                                       currentPosition,
                                       centerPosition) && !context.Subject.TradeRoute.IsDisabled) && tradeIsInProgress;
                        })
                    .Do(
                        step: BehaviourStep.TradeCaravan_ReturningToTheCamp,
                        fn: context =>
                        {
                            // Makes agents leave, in case the condition succeeds while they are in camp
                            context.Subject.MakeAgentsLeave(QuadrantId.Center);

                            // Requires at least one building implementing IHasAccount, since First
                            // throws on an empty sequence; if there are several, the first one
                            // enumerated receives the trade.
                            var account = context.Environment.Buildings
                                .All<IHasAccount>()
                                .First()
                                .Account;

                            // Settles the whole current trade at once with the caravan's resource
                            // storage and that account, instead of through the per-status delivery
                            // branches further down.
                            context.Subject.CurrentTrade.DeliverAll(
                                context.Subject.ResourceStorage,
                                account);

                            // Disabling ends the unload. From the next evaluation on, the first
                            // branch matches and this one fails its own IsDisabled check, so the
                            // delivery is not repeated.
                            context.Subject.TradeRoute.Disable();
                            return Status.Success;
                        })
                    .End()

                    // Ends behavior after quadrant became available, causes:
                    //   * Released by invaders, destination quadrant is unavailable, caravan unloads trade, leaves materials as trade, waits
                    //   * Released by invaders, origin quadrant is unavailable, caravan loads back materials into storage, waits
                    .Condition(
                        "Either destination quadrant or origin quadrant is unavailable, is not at center quadrant",
                        context =>
                        {
                            // Same inputs as the previous condition; only the position test is
                            // inverted.
                            var destinationQuadrantId = context.Subject.Destination;
                            var currentQuadrantId = context.Subject.QuadrantId;
                            var tradeIsInProgress = context.Subject.TradeRoute.InProgress;
                            var currentPosition = context.Subject.CurrentPosition;
                            var status = context.Environment.Quadrants.GetStatus(destinationQuadrantId);
                            var isDestinationQuadrantInactive = status == QuadrantStatus.Abandoned || status == QuadrantStatus.Destroyed;
                            status = context.Environment.Quadrants.GetStatus(currentQuadrantId);
                            var isCurrentQuadrantInactive = status == QuadrantStatus.Abandoned || status == QuadrantStatus.Destroyed;
                            var centerPosition = context.Environment.Quadrants.GetUnblockedCenterPosition(
                                QuadrantId.Center,
                                position => context.Environment.Pathfinding.PathExists(position));

                            // Example: origin quadrant Abandoned, trade in progress, route enabled
                            // and caravan still on the road gives true, so the caravan walks to
                            // the center quadrant with highest priority. Once it stands on the
                            // center position this condition fails and the previous branch unloads
                            // it.
                            return ((isDestinationQuadrantInactive || isCurrentQuadrantInactive) && !Equals(
                                       currentPosition,
                                       centerPosition) && !context.Subject.TradeRoute.IsDisabled) && tradeIsInProgress;
                        })
                    .MoveToQuadrant(
                        priority: Priority.Highest,
                        behaviourStep: BehaviourStep.TradeCaravan_ReturningToTheCamp,
                        quadrantId: QuadrantId.Center)
                    .End()

                    // Wait for caravan to be released by invader, then continue pre-route loop
                    .IsAtDestination(context =>
                                         context.Subject.TradeRoute.Status == TradeRouteStatus.Stopped &&
                                         context.Subject.CurrentTrade.Status == TradeStatus.TradePostStart &&
                                         context.Subject.Status == CaravanStatus.Preparing)
                    .Do(
                        step: BehaviourStep.TradeCaravan_WaitingForTradeCycleToStart,
                        fn: _ => Status.Success)
                    .AndPerform(OxAnimation.Stand)
                    .End()

                    // At TradePostStart and has been "stopped" by enemies. Wait for new agents to
                    // arrive and start trading.
                    .IsAtDestination(context =>
                                         context.Subject.TradeRoute.Status == TradeRouteStatus.Stopped &&
                                         context.Subject.CurrentTrade.Status == TradeStatus.TradePostStart &&
                                         context.Subject.Status == CaravanStatus.Moving)
                    .Do(
                        step: BehaviourStep.TradeCaravan_TradingOnInboundRoute,
                        fn: context =>
                        {
                            // Halts the walking caravan where it stands at the trade post start,
                            // so it stays in place while it waits.
                            context.Subject.StopMoving();
                            return Status.Success;
                        })
                    .AndPerform(OxAnimation.Stand)
                    .End()

                    // After being released, caravan is at TradePostStart, preparing
                    // -> start pre-route loop again
                    .IsAtTradePost(context =>
                                       !context.Subject.TradeRoute.InProgress &&
                                       context.Subject.TradeRoute.Status == TradeRouteStatus.Started &&
                                       context.Subject.CurrentTrade.Status == TradeStatus.TradePostStart &&
                                       context.Subject.Status == CaravanStatus.Preparing)
                    .Do(
                        step: BehaviourStep.TradeCaravan_WaitingForTradeCycleToStart,
                        fn: _ => Status.Success)
                    .AndPerform(OxAnimation.Stand)
                    .End()

                    // History tab is open -> stay here
                    .IsAtTradePost(context =>
                                       context.Subject.TradeRoute.InProgress &&
                                       context.Subject.TradeRoute.Status == TradeRouteStatus.Started &&
                                       context.Subject.CurrentTrade.Status == TradeStatus.TradePostStart &&
                                       context.Subject.Status == CaravanStatus.Preparing)
                    .Do(
                        step: BehaviourStep.TradeCaravan_WaitingForTradeCycleToStart,
                        fn: context =>
                        {
                            // Only called while the route is in progress; the branch for status
                            // WaitingForAgents further down then handles waiting for agents and
                            // starting to move.
                            context.Subject.PrepareToMove();
                            return Status.Success;
                        })
                    .AndPerform(OxAnimation.Stand)
                    .End()

                    // History tab isn't open and all agents arrived.
                    // -> Prepare for outbound
                    .IsAtTradePost(context =>
                                       context.Subject.CurrentTrade.Status == TradeStatus.TradePostStart &&
                                       context.Subject.Status == CaravanStatus.WaitingForAgents)
                    .WaitForAgentsAndStartMoving(BehaviourStep.TradeCaravan_WaitingForPassengers)
                    .AndPerform(OxAnimation.Stand)
                    .End()

                    .IsAtDestination(context => context.Subject.CurrentTrade.Status == TradeStatus.TradePostStart)
                    .DoAtDestination(
                        BehaviourStep.TradeCaravan_PreparingForOutboundRoute,
                        (context, destinationStorage) =>
                        {
                            // At the trade post start nothing is transferred; the status is only
                            // advanced, so the next evaluation no longer matches this branch.
                            context.Subject.NextTradeStatus();
                            return Status.Success;
                        })
                    .AndPerform(OxAnimation.Stand)
                    .End()

                    .IsAtDestination(context => context.Subject.CurrentTrade.Status == TradeStatus.FromLoadMaterials)
                    .DoAtDestination(
                        BehaviourStep.TradeCaravan_PreparingForOutboundRoute,
                        (context, destinationStorage) =>
                        {
                            // destinationStorage is supplied by DoAtDestination, so this and the
                            // following transfer branches only act once the caravan is at its
                            // destination.
                            var subject = context.Subject;

                            // Loading and advancing happen in the same tick, so the next
                            // evaluation matches a different status branch instead of loading the
                            // same materials again.
                            subject.CurrentTrade.LoadOutboundMaterials(subject.ResourceStorage, destinationStorage);
                            subject.NextTradeStatus();

                            return Status.Success;
                        })
                    .AndPerform(OxAnimation.Stand)
                    .End()

                    .IsAtDestination(context => context.Subject.CurrentTrade.Status == TradeStatus.FromLoadFood)
                    .DoAtDestination(
                        BehaviourStep.TradeCaravan_PreparingForOutboundRoute,
                        (context, destinationStorage) =>
                        {
                            var subject = context.Subject;

                            // Food has its own status branch, separate from materials, with the
                            // same load-then-advance order.
                            subject.CurrentTrade.LoadOutboundFood(subject.ResourceStorage, destinationStorage);
                            context.Subject.NextTradeStatus();

                            return Status.Success;
                        })
                    .AndPerform(OxAnimation.Stand)
                    .End()

                    .IsAtDestination(context => context.Subject.CurrentTrade.Status == TradeStatus.DestinationDeliverAndLoadMaterials)
                    .DoAtDestination(
                        BehaviourStep.TradeCaravan_TradingOnOutboundRoute,
                        (context, destinationStorage) =>
                        {
                            var subject = context.Subject;
                            var trade = subject.CurrentTrade;

                            // Delivery runs before loading, so the inbound materials are taken
                            // only after the outbound delivery call has completed.
                            trade.DeliverMaterials(subject.ResourceStorage, destinationStorage);
                            trade.LoadInboundMaterials(subject.ResourceStorage, destinationStorage);
                            context.Subject.NextTradeStatus();

                            return Status.Success;
                        })
                    .AndPerform(OxAnimation.Stand)
                    .End()

                    .IsAtDestination(context => context.Subject.CurrentTrade.Status == TradeStatus.DestinationDeliverAndLoadFood)
                    .DoAtDestination(
                        BehaviourStep.TradeCaravan_TradingOnOutboundRoute,
                        (context, destinationStorage) =>
                        {
                            var subject = context.Subject;
                            var trade = subject.CurrentTrade;

                            // Mirrors the materials step for food: deliver, then load the inbound
                            // food, then advance.
                            trade.DeliverFood(subject.ResourceStorage, destinationStorage);
                            trade.LoadInboundFood(subject.ResourceStorage, destinationStorage);
                            context.Subject.NextTradeStatus();

                            return Status.Success;
                        })
                    .AndPerform(OxAnimation.Stand)
                    .End()

                    .IsAtDestination(context => context.Subject.CurrentTrade.Status == TradeStatus.FromDeliverMaterials)
                    .DoAtDestination(
                        BehaviourStep.TradeCaravan_TradingOnInboundRoute,
                        (context, destinationStorage) =>
                        {
                            var subject = context.Subject;

                            // On this side the caravan only delivers; nothing is loaded before the
                            // status advances.
                            subject.CurrentTrade.DeliverMaterials(subject.ResourceStorage, destinationStorage);
                            context.Subject.NextTradeStatus();

                            return Status.Success;
                        })
                    .AndPerform(OxAnimation.Stand)
                    .End()

                    .IsAtDestination(context => context.Subject.CurrentTrade.Status == TradeStatus.FromDeliverFood)
                    .DoAtDestination(
                        BehaviourStep.TradeCaravan_TradingOnInboundRoute,
                        (context, destinationStorage) =>
                        {
                            // Which of the two delivery branches runs first is decided by the
                            // trade status, not by list position, because each branch matches
                            // exactly one status.
                            var subject = context.Subject;

                            subject.CurrentTrade.DeliverFood(subject.ResourceStorage, destinationStorage);
                            context.Subject.NextTradeStatus();

                            return Status.Success;
                        })
                    .AndPerform(OxAnimation.Stand)
                    .End()

                    .IsAtDestination(
                        context =>
                        {
                            // This condition has a side effect: when it matches, it calls
                            // StopMoving during evaluation, before the action below runs, so
                            // stopping the caravan and starting the pause happen in the same
                            // check.
                            if (context.Subject.CurrentTrade.Status == TradeStatus.TradePostEnd &&
                                context.Subject.Status == CaravanStatus.Moving)
                            {
                                context.Subject.StopMoving();
                                // The action below gets Lowest priority and a tick count read from
                                // PauseAfterTradeCycleTicks in the balancing data.
                                return true;
                            }
                            // Any other status, or a caravan at TradePostEnd that is not moving,
                            // fails here and falls through to the branches below, which all
                            // require Moving except the final else branch.
                            return false;
                        })
                    .Do(
                        Priority.Lowest,
                        BehaviourStep.TradeCaravan_TradingOnInboundRoute,
                        context => context.Balancing.TradeRoutes.PauseAfterTradeCycleTicks,
                        _ => Status.Success)
                    .AndPerform(OxAnimation.Stand)
                    .End()

                    .DestinationInSight()
                    .And(
                        destinationInSightContext =>
                            destinationInSightContext.Subject.Status == CaravanStatus.Moving &&
                            destinationInSightContext.Subject.CurrentTrade.Status
                                is TradeStatus.TradePostStart
                                or TradeStatus.FromLoadMaterials
                                or TradeStatus.FromLoadFood)
                    .MoveToDestination(
                        priority: Priority.High,
                        behaviourStep: BehaviourStep.TradeCaravan_PreparingForOutboundRoute)
                    .AndPerform(OxAnimation.Walk)
                    .End()

                    .DestinationInSight()
                    .And(
                        destinationInSightContext => {
                            // A caravan that is not moving never matches, whatever its trade
                            // status.
                            if (destinationInSightContext.Subject.Status == CaravanStatus.Moving)
                            {
                                // Both destination statuses map to the outbound step at medium
                                // priority.
                                return destinationInSightContext.Subject.CurrentTrade.Status
                                    is TradeStatus.DestinationDeliverAndLoadFood
                                    or TradeStatus.DestinationDeliverAndLoadMaterials;
                            }
                            // Example: a moving caravan at FromDeliverFood fails here and in the
                            // previous check, then matches the next branch and walks with low
                            // priority as the inbound step.
                            return false;
                        })
                    .MoveToDestination(
                        priority: Priority.Medium,
                        behaviourStep: BehaviourStep.TradeCaravan_TradingOnOutboundRoute)
                    .AndPerform(OxAnimation.Walk)
                    .End()

                    .DestinationInSight()
                    .And(
                        destinationInSightContext => destinationInSightContext.Subject.Status == CaravanStatus.Moving)
                    .MoveToDestination(
                        priority: Priority.Low,
                        behaviourStep: BehaviourStep.TradeCaravan_TradingOnInboundRoute)
                    .AndPerform(OxAnimation.Walk)
                    .End()

                    .Condition("Else", _ => true)
                    .Do(BehaviourStep.None, _ => Status.Success)
                    .AndPerform(OxAnimation.Stand)
                    .End()
                .End()
                .Build();
        }
    }
}
