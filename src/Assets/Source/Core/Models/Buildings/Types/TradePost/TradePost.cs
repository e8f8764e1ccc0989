/*
 * Trading building with auto-registered workers and a trade route assigned from outside. Its
 * snapshot holds the base fields and worker ids. Destroying the post also destroys the route's
 * caravan, but only when the route is not in progress.
 */
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.TradeRoutes;

namespace RALVALOR.Core.Models.Buildings.Types
{
    public class TradePost : Building, IHasDescriptionBuilding, ITradeRouteBuilding, IWorkersBuilding
    {
        public TradePost() { Workers = new Registration<Agent>(RegistrationType.Workers, autoRegister: true); }

        public override BuildingType Type => BuildingType.TradePost;

        public BehaviourType Behaviour => BehaviourType.TradePost;

        public IRegistration<Agent> Workers { get; }

        public ITradeRoute TradeRoute { get; set; }

        public TradePostDto ToDto() =>
            new TradePostDto(
                Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick,
                Workers.Ids
            );

        /// <summary>
        /// The base building is destroyed first. The property pattern skips a null route and a
        /// route that is in progress, so only an idle route's caravan is destroyed.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();

            ITradeRoute route = TradeRoute;
            if (route is {InProgress: false})
            {
                TradeRoute.Caravan.Destroy();
            }
        }
    }
}
