/*
 * Keeps a shocked agent at a fire, standing scared while on one and walking to one that is in
 * sight.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Tasks.Special
{
    public static class InShockTask
    {
        /// <summary>
        /// Order sets priority: TheFire is checked, both standing on it and seeing it, before
        /// OutpostFire, so an agent with both in sight walks to TheFire. An agent standing on an
        /// outpost fire with TheFire in sight still leaves for TheFire, because the second branch
        /// outranks the third. There is no fallback branch, so when neither fire is underfoot or in
        /// sight, no branch is selected.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.InShockTask)
                                                       .Selector("InShock")
                                                       .IsOnBuilding<TheFire>() //Agent is on The Fire
                                                       .Do(BehaviourStep.InShock_BeingInShock, _ => Status.Success)
                                                       .AndPerform(AgentAnimation.StayingScared).End()
                                                       .IsBuildingInSight<TheFire>()
                                                       .GoToBuilding<TheFire>(id: 1, BehaviourStep.InShock_BeingInShock)
                                                       .AndPerform(AgentAnimation.Walk).End()
                                                       .IsOnBuilding<OutpostFire>()
                                                       .Do(BehaviourStep.InShock_BeingInShock, _ => Status.Success)
                                                       .AndPerform(AgentAnimation.StayingScared).End()
                                                       .IsBuildingInSight<OutpostFire>()
                                                       .GoToBuilding<OutpostFire>(id: 2, BehaviourStep.InShock_BeingInShock)
                                                       .AndPerform(AgentAnimation.Walk).End()
                                                       .End()
                                                       .Build();
    }
}
