/*
 * Builds a random-choice tree with two weighted branches whose probabilities add up to one. In the
 * first, the agent brawls for the balancing's duration in ticks with the punishing animation. In
 * the second, it runs to a random one of the current pathfinding moves. The running branch
 * considers only moves whose target is explored and has an existing path.
 */
using System.Linq;
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Tasks.Special
{
    /// <summary> A brawler runs about and, by the inner conflict balancing's chance, brawls for a while. </summary>
    public static class BrawlingTask
    {
        /// <summary>
        /// For example, with a BrawlingChance of 0.2 the brawl branch has weight 0.2 and the run
        /// branch 0.8, so about one pick in five is a brawl.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.BrawlingTask)
                                                       .Random("Brawling")
                                                       .Probability(context => context.Balancing.InnerConflict.BrawlingChance)
                                                       .Do(id: 1, BehaviourStep.Brawling_Brawling, context => context.Balancing.InnerConflict.BrawlingDurationInTicks, _ => Status.Success)
                                                       .AndPerform(AgentAnimation.Punishing).End()
                                                       .Probability(context => 1f - context.Balancing.InnerConflict.BrawlingChance)
                                                       .GoTo(id: 2, BehaviourStep.Brawling_Running, context => context.Environment.Pathfinding.Moves.Where(m => context.Environment.Pathfinding.IsExplored(m.To)).Where(m => context.Environment.Pathfinding.PathExists(m.To)).TakeRandomOne())
                                                       .AndPerform(AgentAnimation.Running).End()
                                                       .End()
                                                       .Build();
    }
}
