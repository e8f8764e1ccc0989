/*
 * Moves an agent toward light and keeps it there. It prefers any lit tile or active light source,
 * and otherwise heads for TheFire to wait for it to be lit.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Tasks.Special
{
    public static class RetreatToLightTask
    {
        /// <summary>
        /// Checks only that a light-emitting building is in sight, not that its light is active;
        /// the tree itself filters on Light.Active.
        /// </summary>
        public static bool PreconditionFulfilled(Context<Agent> context) => context.Environment.Buildings.IsInSight<IHasLightEmitting>();

        /// <summary>
        /// Branches run from most to least lit. Standing on a tile with FireLightIntensity above
        /// zero, or on an active light building, stops movement, and an active light in sight is
        /// walked to. Only when no active light is underfoot or in sight does the agent go to
        /// TheFire and stand waiting for it to light. When nothing matches, no branch is selected.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.RetreatToLightTask)
                                                       .Selector("RetreatToLight")
                                                       .Condition("Is on tile with fire light", context => context.Environment.Tiles.IsOn<ITile>(tile => tile.Lightable.FireLightIntensity > 0))
                                                       .Do(BehaviourStep.None, _ => Status.Success)
                                                       .AndPerform(AgentAnimation.Stand).End()
                                                       .IsOnBuilding<IHasLightEmitting>((_, building) => building.Light.Active) //Agent is on building with light
                                                       .Do(BehaviourStep.None, _ => Status.Success)
                                                       .AndPerform(AgentAnimation.Stand).End()
                                                       .IsBuildingInSight<IHasLightEmitting>((_, building) => building.Light.Active)
                                                       .GoToBuilding<IHasLightEmitting>(id: 1, BehaviourStep.RetreatToLight_RetreatingToLight, (_, building) => building.Light.Active)
                                                       .AndPerform(AgentAnimation.Walk).End()
                                                       .IsOnBuilding<TheFire>()
                                                       .Do(BehaviourStep.RetreatToLight_WaitingForFireToLightUp)
                                                       .AndPerform(AgentAnimation.Stand).End()
                                                       .IsBuildingInSight<TheFire>()
                                                       .GoToBuilding<TheFire>(id: 2, BehaviourStep.RetreatToLight_RetreatingToLight)
                                                       .AndPerform(AgentAnimation.Walk).End()
                                                       .End()
                                                       .Build();
    }
}
