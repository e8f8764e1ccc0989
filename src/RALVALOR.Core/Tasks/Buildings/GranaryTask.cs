/*
 * Drives an agent assigned to a granary to gather food from nearby buildings with local storage
 * into its bag and to deliver it to the granary's account. PreconditionFulfilled decides whether
 * the task may start. Behaviour is a selector whose branches are tried in order, so delivering
 * food already carried is tried before fetching more.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Tasks.Buildings
{
    public static class GranaryTask
    {
        /// <summary>
        /// Returns true only when an assigned granary is in sight and there is food to handle,
        /// either in the bag or in a storage in sight. For example, an agent carrying food with no
        /// granary in sight gets false.
        /// </summary>
        public static bool PreconditionFulfilled(Context<Agent> context)
        {
            bool isBuildingOnSight = context.Environment.AssignedBuildings.IsInSight<Granary>();

            bool isAgentCarryingFood = context.Subject.Bag.HasAny(ResourceType.Food);

            if (isAgentCarryingFood)
            {
                return isBuildingOnSight;
            }

            // With an empty bag, the task starts only if some building in sight holds food in its
            // local storage to fetch.
            if (context.Environment.Buildings.IsInSight<IHasLocalStorage>(building =>
                    building.LocalStorage.HasAny(ResourceType.Food)))
            {
                return isBuildingOnSight;
            }

            return false;
        }

        /// <summary>
        /// Branch order sets priority: deliver on arrival, approach the granary while carrying
        /// food, collect from a stocked storage, walk to one, and otherwise give up. FillRatio is
        /// passed as a float key for each candidate storage.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.GranaryTask)
            .Selector("Select")
            .IsOnAssignedBuilding<Granary>().And(context => context.Subject.Bag.HasAny(ResourceType.Food))
            .Do(BehaviourStep.Granary_CollectingFood, context =>
            {
                // The bag's whole food amount goes into the granary's account. CurrentBehaviour is
                // then cleared, so the agent is free for a new task.
                context.Environment.AssignedBuildings.DoOn<Granary>(building =>
                    context.Subject.Bag.TransferAllTo(ResourceType.Food, building.Account));
                context.Subject.CurrentBehaviour = BehaviourType.None;
                return Status.Success;
            })
            .AndPerform(AgentAnimation.Stand)
            .End()
            .IsAssignedBuildingInSight<Granary>().And(context => context.Subject.Bag.HasAny(ResourceType.Food))
            .GoToAssignedBuilding<Granary>(1, BehaviourStep.Granary_CollectingFood)
            .End()
            .IsOnBuilding<IHasLocalStorage, float>((context, building) => building.LocalStorage.HasAny(ResourceType.Food),
                building => building.LocalStorage.FillRatio)
            .Do(BehaviourStep.Granary_CollectingFood, context =>
            {
                // Moves all food from the storage into the bag but leaves CurrentBehaviour set, so
                // on a later pass the carrying-food branches lead the agent to the granary.
                context.Environment.Buildings.DoOn<IHasLocalStorage>(building =>
                    building.LocalStorage.TransferAllTo(ResourceType.Food, context.Subject.Bag));
                return Status.Success;
            })
            .AndPerform(AgentAnimation.Stand)
            .End()
            .IsBuildingInSight<IHasLocalStorage>((context, building) =>
                building.LocalStorage.HasAny(ResourceType.Food))
            .GoToBuilding<IHasLocalStorage, float>(2, BehaviourStep.Granary_CollectingFood,
                (context, building) => building.LocalStorage.HasAny(ResourceType.Food),
                building => building.LocalStorage.FillRatio)
            .End()
            .Condition("Else", _ => true)
                .Do(BehaviourStep.None, context =>
                {
                    // Reached when no branch matches, for example when the agent carries food but
                    // no granary is in sight, so the agent drops the task.
                    context.Subject.CurrentBehaviour = BehaviourType.None;
                    return Status.Success;
                })
                .AndPerform(AgentAnimation.Stand)
            .End()
            .End()
            .Build();
    }
}
