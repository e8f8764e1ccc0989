/*
 * Builds behaviour trees for trade caravans on top of the generic caravan tree builder. Where the
 * caravan heads and which storage it works with both depend on its current trade status. The From
 * statuses use a food or material building in the caravan's own quadrant, the Destination statuses
 * use one in its destination quadrant, and the TradePost statuses use the trade post of its route.
 * GetDestination and DoAtDestination share one lookup, so they resolve the same building for the
 * same status.
 */
using System;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.TradeRoutes;

namespace RALVALOR.Core.CaravanBehaviour
{
    public class TradeCaravanTreeBuilder : CaravanTreeBuilder<TradeCaravan, TradeCaravanTreeBuilder>
    {
        /// <summary>
        /// Passes the trade caravan type to the base builder as an int.
        /// </summary>
        public TradeCaravanTreeBuilder() : base((int)CaravanType.Trade)
        {
        }

        protected override BehaviourStep WaitingForCaravanToLeaveBehaviourStep => BehaviourStep.FollowTradeCaravan_WaitingForCaravanToLeave;

        public TradeCaravanTreeBuilder DoAtDestination(BehaviourStep step, Func<Context<TradeCaravan>, IResourceStorage, Status> fn)
        {
            // The storage is looked up each time the step runs. It can be null when no building
            // matches, and it is always null for TradePost statuses, so fn must handle null.
            return Do(step, context => fn(context, GetBuildingAndResourceStorage(context).Item2));
        }

        protected override Position GetDestination(Context<TradeCaravan> context)
        {
            // Returns null when no building matched, for example when the status is not one of the
            // handled cases.
            return GetBuildingAndResourceStorage(context).Item1?.Center;
        }

        public TradeCaravanTreeBuilder IsAtTradePost(Func<Context<TradeCaravan>, bool> fn)
        {
            return Condition("Is on trade post", context =>
            {
                var tradePost = context.Environment.Buildings.All<TradePost>().FirstOrDefault(building => building.TradeRoute.Id == context.Subject.TradeRoute.Id);
                // Because of short-circuiting, fn runs only when a matching trade post exists and
                // the caravan stands on one of its positions.
                return tradePost != null && tradePost.Positions.Any(tradePostPosition => context.Subject.CurrentPosition == tradePostPosition) && fn(context);
            });
        }

        private static Tuple<IBuilding, IResourceStorage> GetBuildingAndResourceStorage(Context<TradeCaravan> context)
        {
            var caravan = context.Subject;

            TradeStatus tradeStatus = caravan.CurrentTrade.Status;

            IBuilding building = null;
            IResourceStorage resourceStorage = null;

            // Statuses not listed leave both tuple items null.
            switch (tradeStatus)
            {
                case TradeStatus.FromLoadMaterials:
                case TradeStatus.FromDeliverMaterials:
                    // If several buildings share the quadrant, FirstOrDefault takes the first one
                    // in enumeration order.
                    var buildingMaterial = context.Environment.Buildings.All<IHasMaterialAccountBuilding>()
                        .FirstOrDefault(candidate => candidate.QuadrantId == caravan.QuadrantId);
                    building = buildingMaterial;
                    resourceStorage = buildingMaterial?.Account;
                    break;

                case TradeStatus.FromLoadFood:
                case TradeStatus.FromDeliverFood:
                    var buildingFood = context.Environment.Buildings.All<IHasFoodAccountBuilding>()
                        .FirstOrDefault(candidate => candidate.QuadrantId == caravan.QuadrantId);
                    building = buildingFood;
                    resourceStorage = buildingFood?.Account;
                    break;

                case TradeStatus.DestinationDeliverAndLoadFood:
                    var destinationBuildingFood = context.Environment.Buildings.All<IHasFoodAccountBuilding>()
                        .FirstOrDefault(candidate => candidate.QuadrantId == caravan.Destination);
                    building = destinationBuildingFood;
                    resourceStorage = destinationBuildingFood?.Account;
                    break;

                case TradeStatus.DestinationDeliverAndLoadMaterials:
                    var destinationBuildingMaterial = context.Environment.Buildings.All<IHasMaterialAccountBuilding>()
                        .FirstOrDefault(candidate => candidate.QuadrantId == caravan.Destination);
                    building = destinationBuildingMaterial;
                    resourceStorage = destinationBuildingMaterial?.Account;
                    break;

                case TradeStatus.TradePostStart:
                case TradeStatus.TradePostEnd:
                    var tradePost = context.Environment.Buildings.All<TradePost>().FirstOrDefault(candidate => candidate.TradeRoute.Id == caravan.TradeRoute.Id);
                    // Trade posts expose no account here, so resourceStorage stays null.
                    building = tradePost;
                    break;
            }

            return Tuple.Create(building, resourceStorage);
        }

        /// <summary>
        /// Returns the concrete builder so that chained base calls keep the TradeCaravanTreeBuilder
        /// type.
        /// </summary>
        protected override TradeCaravanTreeBuilder GetInstance() => this;
    }
}
