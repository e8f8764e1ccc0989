/*
 * Defines when and how an agent leaves high water: the precondition needs some tile in sight with
 * no water, and the tree has a single branch that hands the work to SwimOrWalkOutOfWater.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Tiles.Water;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Tasks.Special
{
    public static class GetOutOfWaterTask
    {
        /// <summary>
        /// True when at least one visible tile is dry (WaterLevel.None), so there is somewhere to
        /// head for.
        /// </summary>
        public static bool PreconditionFulfilled(Context<Agent> context) => context.Environment.Water.IsInSight<ITileWater>(t => t.WaterLevel == WaterLevel.None);

        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.GetOutOfHighWaterTask)
                                                       .Selector("Get out of water")
                                                       .SwimOrWalkOutOfWater(id: 1, BehaviourStep.GetOutOfWater_GoingOutOfWater)
                                                       .End()
                                                       .Build();
    }
}
