/*
 * Builds the behaviour tree for the being-weird task, where a selector runs the first branch whose
 * condition holds. The branches are keyed on the agent's BeingWeirdStep modifier: step 1, or a
 * quadrant with no hidden tiles, gives in-camp wandering or staring. Step 3 moves the agent toward
 * a lit, visible tile and idles once it stands on one. Step 2 walks toward unexplored ground from
 * TheFire, then moves through hidden tiles toward denser hidden areas. Any state no branch matches
 * idles through the fallback.
 */
using System;
using System.Linq;
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Tasks.Special.BeingWeird
{
    public static class BeingWeirdTask
    {
        /// <summary>
        /// The in-camp condition wins even at steps 2 or 3 when the agent's quadrant has no hidden
        /// tiles left. Inside it, the random node picks by the two balancing probabilities: a move
        /// to a random explored, reachable neighbouring move, or a stare lasting the balanced
        /// duration.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.BeingWeirdTask)
            .Selector("Being weird")
            .Condition(
                "Is in weird around camp mode",
                context => context.Modifiers.Agent.Behaviour.BeingWeirdStep == 1 || context.Environment.Tiles.HiddenTilesInQuadrant(context.Subject.QuadrantId) == 0
            )
            .Random("Being weird in camp")
            .Probability(context => context.Balancing.Needs.BeingWeird.BeingWeirdTask.InCampWanderProbability)
            .GoTo(0, BehaviourStep.BeingWeird_BeingWeird, context =>
                context.Environment.Pathfinding.Moves
                    .Where(m => context.Environment.Pathfinding.IsExplored(m.To))
                    .Where(m => context.Environment.Pathfinding.PathExists(m.To))
                    .Cast<Movement?>()
                    .TakeRandomOne()
            )
            .End()
            .Probability(context => context.Balancing.Needs.BeingWeird.BeingWeirdTask.InCampStareProbability)
            .Do(1, BehaviourStep.BeingWeird_BeingWeird, context => context.Balancing.Needs.BeingWeird.BeingWeirdTask.InCampStareDuration, _ => Status.Success)
                .AndPerform(AgentAnimation.Idle)
            .End()
            .End()
            .End()
            .Condition("Is in returning to camp state, is on visible tile with light",
                context =>
                {
                    var isInReturnState = context.Modifiers.Agent.Behaviour.BeingWeirdStep == 3;
                    // A tile is a target only if its light intensity is above zero and it is
                    // Visible; the same test is repeated in the next branch and used as the
                    // NextTowards goal there.
                    var onVisibleTileWithLight = context.Environment.Tiles.IsOn<Models.Tiles.ITile>(tile => tile.Lightable.LightIntensity > 0 && tile.Exploration.Status == Models.Tiles.Exploration.TileExplorationStatus.Visible);

                    return isInReturnState && onVisibleTileWithLight;
                })
            .Do(BehaviourStep.BeingWeird_BeingWeird, _ => Status.Success)
                .AndPerform(AgentAnimation.Idle)
            .End()
            .Condition("Is in returning to camp state, is not on visible tile with light",
                context =>
                {
                    var isInReturnState = context.Modifiers.Agent.Behaviour.BeingWeirdStep == 3;
                    var onVisibleTileWithLight = context.Environment.Tiles.IsOn<Models.Tiles.ITile>(tile => tile.Lightable.LightIntensity > 0 && tile.Exploration.Status == Models.Tiles.Exploration.TileExplorationStatus.Visible);

                    // This condition negates the previous one, so exactly one of the two step-3
                    // branches can match on any tick.
                    return isInReturnState && !onVisibleTileWithLight;
                })
            .GoTo(2, BehaviourStep.BeingWeird_BeingWeird, context => context.Environment.Tiles.NextTowards<Models.Tiles.ITile>(tile => tile.Lightable.LightIntensity > 0 && tile.Exploration.Status == Models.Tiles.Exploration.TileExplorationStatus.Visible))
            .End()
            .Condition("Is in weird outside camp mode, is not on hidden tile",
                context =>
                {
                    var isInCampWanderState = context.Modifiers.Agent.Behaviour.BeingWeirdStep == 2;
                    // While the agent is off hidden tiles in step 2, it keeps stepping toward the
                    // closest unexplored spot measured from TheFire.
                    var isNotOnHiddenTile = !context.Environment.Pathfinding.IsHidden(context.Subject.CurrentPosition);

                    return isInCampWanderState && isNotOnHiddenTile;
                })
            .GoTo(3, BehaviourStep.BeingWeird_BeingWeird, context => context.Environment.Buildings.NextTowardsClosestUnexploredFrom<TheFire>())
            .End()
            .Condition("Is in weird outside camp mode, is on hidden tile, not fully surrounded by hidden tiles",
                context =>
                {
                    var isInCampWanderState = context.Modifiers.Agent.Behaviour.BeingWeirdStep == 2;
                    var isOnHiddenTile = context.Environment.Pathfinding.IsHidden(context.Subject.CurrentPosition);
                    // The test against 6 treats six hidden neighbours as fully surrounded, the
                    // case the later All-based branch handles. For example, 3 hidden neighbours
                    // match this branch, while 0 match neither step-2 hidden-tile branch, so the
                    // fallback idles.
                    var hiddenTilesSurrounding = context.Subject.CurrentPosition.NeighbouringPositions.Count(position => context.Environment.Pathfinding.IsHidden(position));
                    var isNotFullySurroundedByHiddenTiles = hiddenTilesSurrounding != 6;
                    var hasHiddenTilesSurrounding = hiddenTilesSurrounding > 0;

                    return isInCampWanderState && isOnHiddenTile && isNotFullySurroundedByHiddenTiles && hasHiddenTilesSurrounding;
                })
            .GoTo(4, BehaviourStep.BeingWeird_BeingWeird, context =>
            {
                // Picks the neighbour that itself has the most hidden neighbours; the first
                // neighbour seeds the choice and a strict greater-than keeps the earliest on ties.
                // Counts 2, 4, 4 select the second neighbour.
                Tuple<Position, int> position = null;

                foreach (var surroundingPosition in context.Subject.CurrentPosition.NeighbouringPositions)
                {
                    var nearbyHiddenTiles = surroundingPosition.NeighbouringPositions.Count(neighbour => context.Environment.Pathfinding.IsHidden(neighbour));

                    if (position == null)
                    {
                        position = Tuple.Create(surroundingPosition, nearbyHiddenTiles);
                        continue;
                    }

                    if (nearbyHiddenTiles > position.Item2)
                    {
                        position = Tuple.Create(surroundingPosition, nearbyHiddenTiles);
                    }
                }

                // Only one step toward the chosen neighbour is returned, so the choice is
                // recomputed on each evaluation.
                return context.Environment.Pathfinding.NextTowards(position.Item1);
            })
            .End()
            .Condition("Is in weird outside camp mode, is on hidden tile, fully surrounded by hidden tiles.",
                context =>
                {
                    var isInWanderState = context.Modifiers.Agent.Behaviour.BeingWeirdStep == 2;
                    // Only the neighbours are checked here; whether the agent's own tile is hidden
                    // is not tested, unlike the branch before.
                    var isFullySurroundedByHiddenTiles = context.Subject.CurrentPosition.NeighbouringPositions.All(surroundingPosition => context.Environment.Pathfinding.IsHidden(surroundingPosition));

                    return isInWanderState && isFullySurroundedByHiddenTiles;
                })
            .Do(BehaviourStep.BeingWeird_BeingWeird, _ => Status.Success)
                .AndPerform(AgentAnimation.Idle)
            .End()
            .Condition("Fallback", _ => true)
            .Do(BehaviourStep.BeingWeird_BeingWeird, _ => Status.Success)
                .AndPerform(AgentAnimation.Idle)
            .End()
            .End()
            .Build();
    }
}
