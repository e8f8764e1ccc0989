/*
 * Sends an agent to its assigned ExplorerPlatform, lets it prepare there, and reports it as
 * exploring once it is on a journey.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Types;

namespace RALVALOR.Core.Tasks.Special
{
    public static class JourneyTask
    {
        /// <summary>
        /// The IsOnJourney check comes first so an agent already away is never pulled back to the
        /// platform. Standing on the platform gives the preparing step, and seeing it walks the
        /// agent there. If the agent is neither on the platform nor able to see it, the always-true
        /// Else branch clears CurrentBehaviour to None and ends the task, reporting the
        /// Journey_Exploring step while doing so.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.JourneyTask)
                                                       .Selector("Select")
                                                       .Condition("Is on journey", context => context.Subject.IsOnJourney)
                                                       .Do(BehaviourStep.Journey_Exploring, _ => Status.Success)
                                                       .AndPerform(AgentAnimation.Idle).End()
                                                       .IsOnAssignedBuilding<ExplorerPlatform>()
                                                       .Do(BehaviourStep.Journey_PreparingForTheJourney, _ => Status.Success)
                                                       .AndPerform(AgentAnimation.Idle).End()
                                                       .IsAssignedBuildingInSight<ExplorerPlatform>()
                                                       .GoToAssignedBuilding<ExplorerPlatform>(id: 1, BehaviourStep.Journey_PreparingForTheJourney)
                                                       .End()
                                                       .Condition("Else", _ => true)
                                                       .Do(BehaviourStep.Journey_Exploring, context => { context.Subject.CurrentBehaviour = BehaviourType.None; return Status.Success; })
                                                       .End()
                                                       .End()
                                                       .Build();
    }
}
