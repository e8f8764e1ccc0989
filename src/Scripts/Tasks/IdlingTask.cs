/*
 * Defines the idle behaviour as one selector whose branches are tried in order. The first branches
 * let the agent sit if it already stands on one of the three fire buildings. Next come walks to
 * one of those buildings in sight. Last, the agent idles where it stands. Because every
 * on-building branch comes before the walking branches, an agent on an outpost fire stays there
 * even when the main fire is in sight.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Types;

namespace RALVALOR.Core.Tasks
{
    /// <summary> With nothing else to do, an agent sits at the fire, else at a lit beacon, else at an outpost fire. </summary>
    public static class IdlingTask
    {
        /// <summary>
        /// The tree is built once in this static field and shared. The GoToBuilding priorities 1 to
        /// 3 follow the fire, beacon and outpost fire order.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.IdlingTask)
            .Selector("Idling")
                .IsOnBuilding<TheFire>()
                .Do(BehaviourStep.Idling_SittingAtTheFire, _ => Status.Success)
                .AndPerform(AgentAnimation.Idle)
                .End()
                .IsOnBuilding<Beacon>((_, beacon) => beacon.Light.Active)
                .Do(BehaviourStep.Idling_SittingAtTheBeacon, _ => Status.Success)
                .AndPerform(AgentAnimation.Idle)
                .End()
                .IsOnBuilding<OutpostFire>()
                .Do(BehaviourStep.Idling_SittingAtOutpostFire, _ => Status.Success)
                .AndPerform(AgentAnimation.Idle)
                .End()
                .IsBuildingInSight<TheFire>()
                .GoToBuilding<TheFire>(1, BehaviourStep.Idling_GoingToTheFire)
                .End()
                .IsBuildingInSight<Beacon>((_, beacon) => beacon.Light.Active)
                .GoToBuilding<Beacon>(2, BehaviourStep.Idling_GoingToBeacon, (_, beacon) => beacon.Light.Active)
                .End()
                .IsBuildingInSight<OutpostFire>()
                .GoToBuilding<OutpostFire>(3, BehaviourStep.Idling_GoingToOutpostFire)
                .End()
                .Condition("Else", _ => true)
                .Do(BehaviourStep.Idling_CantFindAFire, _ => Status.Success)
                .AndPerform(AgentAnimation.Idle)
                .End()
            .End()
            .Build();
    }
}
