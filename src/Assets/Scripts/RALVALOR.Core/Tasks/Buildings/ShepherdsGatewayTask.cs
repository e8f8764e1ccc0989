/*
 * Defines the task for an agent assigned to a shepherd's gateway. The agent walks to the gateway
 * when it is in sight, then idles there with a step label that reflects the gateway's status.
 * PreconditionFulfilled only asks whether the assigned gateway is in sight.
 */
namespace RALVALOR.Core.Tasks.Buildings
{
    using System;
    using RALVALOR.Core.AgentBehaviour;
    using RALVALOR.Core.BehaviourTree;
    using RALVALOR.Core.Environments;
    using RALVALOR.Core.Models;
    using RALVALOR.Core.Models.Agents;
    using RALVALOR.Core.Models.Agents.Equipment;
    using RALVALOR.Core.Models.Buildings;
    using RALVALOR.Core.Models.Buildings.Types;
    using RALVALOR.Core.Models.ResourceStorages;
    using RALVALOR.Core.Models.Tiles.GrowingResources.Mushrooms;

    public static class ShepherdsGatewayTask
    {
        public static bool PreconditionFulfilled(Context<Agent> context)
        {
            return context.Environment.AssignedBuildings.IsInSight<ShepherdsGateway>();
        }

        /// <summary>
        /// Built once as a shared static tree. The two on-building branches split on whether the
        /// status is InProgress, so an agent on the gateway always matches one of them. Their
        /// actions return Success at once, which keeps the agent idling there.
        /// </summary>
        public static readonly INode<Agent> Behaviour =
            new AgentTreeBuilder(AgentBehaviourTreeId.ShepherdsGatewayTask)
            
            .Selector("Select")
            
              .IsOnAssignedBuilding<ShepherdsGateway>(
                  (_, shepherdsGateway) => shepherdsGateway.Status == ShepherdsGatewayStatus.InProgress)
                  .Do(
                      BehaviourStep.ShepherdsGateway_GoingToTheShepherd,
                      _ => Status.Success)
                  .AndPerform(AgentAnimation.Idle)
            .End()
              .IsOnAssignedBuilding<ShepherdsGateway>(
                  (_, shepherdsGateway) => shepherdsGateway.Status != ShepherdsGatewayStatus.InProgress)
                  .Do(
                      BehaviourStep.ShepherdsGateway_WaitingToGoToTheShepherd,
                      _ => Status.Success)
                  .AndPerform(AgentAnimation.Idle)
            .End()
            .IsAssignedBuildingInSight<ShepherdsGateway>()
                .GoToAssignedBuilding<ShepherdsGateway>(
                    0,
                    BehaviourStep.ShepherdsGateway_GoingToBuilding)
                        .AndPerform(AgentAnimation.Walk)
            .End()
            
            .End()
            
            .Build();
    }
}
