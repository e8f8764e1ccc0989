/*
 * Runs a tinkery worker's task: walk to the assigned tinkery, work there for a fixed number of
 * ticks while crediting research points and influence to the tinkery's center account, then
 * finish. PreconditionFulfilled gates the task on the assigned tinkery being in sight, and
 * Behaviour is a three-branch selector: work, approach, or stand and end the task.
 */
namespace RALVALOR.Core.Tasks.Buildings
{
    using RALVALOR.Core.AgentBehaviour;
    using RALVALOR.Core.BehaviourTree;
    using RALVALOR.Core.Environments;
    using RALVALOR.Core.Models.Agents;

    public static class TinkeryTask
    {
        public static bool PreconditionFulfilled(Context<Models.Agents.Agent> context)
        {
            return context.Environment.AssignedBuildings.IsInSight<Models.Buildings.Types.Tinkery>();
        }

        /// <summary>
        /// A single static tree is shared by all agents. Per-agent progress lives in the Context
        /// passed to each callback.
        /// </summary>
        public static readonly INode<Models.Agents.Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.TinkeryTask)
            .Selector("Select")
                .IsOnAssignedBuilding<Models.Buildings.Types.Tinkery>()
                .Do(1, BehaviourStep.Tinkery_Tinkering, 
                    context => context.Balancing.Buildings.Tinkery.Task.ResearchTicks, 
                    context =>
                    {
                        // Research points scale by the sum of both multipliers minus 1. Influence
                        // is then derived from those points. Example: 2 points per tick with
                        // multipliers 1.5 and 1.2 gives 2 × 1.7 = 3.4 points. At 0.5 influence per
                        // point, that is 1.7 influence.
                        var researchPoints = context.Balancing.Buildings.Tinkery.Task.ResearchPointsPerTick * (context.Modifiers.Buildings.Tinkery.Task.ResearchPointsOutcomeMultiplier + context.Modifiers.Buildings.AllBuildings.ResearchPointsOutcomeMultiplier - 1f);
                        var influence = researchPoints * context.Modifiers.Buildings.Tinkery.Task.InfluencePerResearchPoint;

                        context.Environment.Buildings.DoOn<Models.Buildings.Types.Tinkery>(tinkery =>
                        {
                            tinkery.CenterAccount.Produce(Models.ResourceStorages.ResourceType.ResearchPoints, researchPoints);
                            tinkery.CenterAccount.Produce(Models.ResourceStorages.ResourceType.Influence, influence);
                        });
                    },
                    context =>
                    {
                        context.Subject.CurrentBehaviour = BehaviourType.None;

                        return Status.Success;
                    })
                    .AndPerform(AgentAnimation.GroundWork)
                    .End()
                .IsAssignedBuildingInSight<Models.Buildings.Types.Tinkery>()
                .GoToAssignedBuilding<Models.Buildings.Types.Tinkery>(2, BehaviourStep.Tinkery_Tinkering)
                .End()
                .Condition("Else", _ => true)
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
