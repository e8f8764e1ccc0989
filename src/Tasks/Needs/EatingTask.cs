using System;
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Tasks.Needs
{
    public static class EatingTask
    {
        /// <summary>
        /// Uses the same food check as the in-sight branch. The task starts only when a building
        /// with food is visible.
        /// </summary>
        public static bool PreconditionFulfilled(Context<Agent> context)
        {
            return context.Environment.Buildings.IsInSight<IHasFoodAccountBuilding>((building) => building.Account.HasAtLeastOne(ResourceType.Food));
        }

        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.EatingTask)
            .Selector("Select")
            // Check if on a building that has food
            .IsOnBuilding<IHasFoodAccountBuilding>((_, building) => building.Account.HasAtLeastOne(ResourceType.Food))
            // Eat the food
            .Do(BehaviourStep.Eating_Eating, context =>
            {
                context.Environment.Buildings.DoOn<IHasFoodAccountBuilding>((building) =>
                {
                    // One unit per evaluation. Food removal and eating happen in the same
                    // callback, so an agent eats only what a building gave up.
                    building.Account.Remove(ResourceType.Food, 1);
                    context.Subject.Eat(1);
                });
                return Status.Success;
            })
            .AndPerform(AgentAnimation.Stand)
            .End()
            // Check if a nearby building has food
            .IsBuildingInSight<IHasFoodAccountBuilding>((_, building) => building.Account.HasAtLeastOne(ResourceType.Food))
            // Go to the food
            .GoToBuilding<IHasFoodAccountBuilding>(1, BehaviourStep.Eating_Eating, (_, building) => building.Account.HasAtLeastOne(ResourceType.Food))
            .AndPerform(AgentAnimation.Walk)
            .End()
            .Condition("Else", _ => true)
            // We generally shouldn't hit this node, but on the off chance that we do, force the agent out of the task
            .Do(BehaviourStep.None, context =>
            {
                context.Subject.CurrentBehaviour = BehaviourType.None;
                return Status.Success;
            })
            .AndPerform(AgentAnimation.Stand)
            .End()
            .End()
            .Build();
    }
}
