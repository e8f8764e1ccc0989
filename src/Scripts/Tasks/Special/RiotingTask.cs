/*
 * Makes a rioting agent wander at random inside the explored, reachable area.
 */
using System.Linq;
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Tasks.Special
{
    public static class RiotingTask
    {
        /// <summary>
        /// Each run keeps only the pathfinding moves whose target is explored and has a path, then
        /// TakeRandomOne picks one, so the agent never wanders onto unexplored ground. The
        /// always-true condition makes this the only branch.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.RiotingTask)
                                                       .Selector("Select")
                                                       .Condition("Always", _ => true)
                                                       .GoTo(id: 1, BehaviourStep.Rioting_Rioting, context => context.Environment.Pathfinding.Moves.Where(m => context.Environment.Pathfinding.IsExplored(m.To)).Where(m => context.Environment.Pathfinding.PathExists(m.To)).TakeRandomOne())
                                                       .AndPerform(AgentAnimation.Walk).End()
                                                       .End()
                                                       .Build();
    }
}
