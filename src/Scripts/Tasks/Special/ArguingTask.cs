/*
 * Builds the arguing behaviour tree as a selector with one always-true branch. Every evaluation
 * therefore reports the Arguing step, succeeds and plays the argue animation. No branch issues a
 * movement, so the agent stays in place.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;

namespace RALVALOR.Core.Tasks.Special
{
    /// <summary> While the arguing perk lasts, the agent stops where it is and argues. </summary>
    public static class ArguingTask
    {
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.ArguingTask)
                                                       .Selector("Arguing")
                                                       .Condition("Always", _ => true)
                                                       .Do(BehaviourStep.Arguing_Arguing, _ => Status.Success)
                                                       .AndPerform(AgentAnimation.Argue).End()
                                                       .End()
                                                       .Build();
    }
}
