/*
 * Makes an agent flee into unexplored ground and vanish once it gets there.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Types;

namespace RALVALOR.Core.Tasks.Special
{
    public static class RunningAwayTask
    {
        /// <summary>
        /// The unexplored check comes first, so the agent disappears on the first run after it
        /// stands off explored ground. Disappear is called with DisappearingReason.Default and
        /// CurrentBehaviour is reset to None, which ends the task. Otherwise the always-true Else
        /// branch walks it one step along NextTowardsClosestUnexploredFrom&lt;TheFire&gt; each run.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.RunningAwayTask)
                                                       .Selector("Select")
                                                       .Condition("Is in unexplored area", context => !context.Environment.Pathfinding.IsExplored(context.Subject.CurrentPosition))
                                                       .Do(BehaviourStep.None, context => { context.Subject.Disappear(DisappearingReason.Default); context.Subject.CurrentBehaviour = BehaviourType.None; return Status.Success; })
                                                       .End()
                                                       .Condition("Else", _ => true)
                                                       .GoTo(id: 1, BehaviourStep.RunningAway_RunningAway, context => context.Environment.Buildings.NextTowardsClosestUnexploredFrom<TheFire>())
                                                       .AndPerform(AgentAnimation.Walk).End()
                                                       .End()
                                                       .Build();
    }
}
