/*
 * Drives an agent working at an explorer platform: find the closest unreserved sector that still
 * has hidden tiles, reserve it, explore it over a timed step, then walk back to the platform
 * before taking the next sector. The sector lookup helpers feed both the public precondition and
 * the conditions of the behaviour tree. The agent's RecentlyExploredSector flag is shared state
 * across ticks. It switches the tree between the exploring branches and the returning branches.
 */
using System.Linq;
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Sectors;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Tasks.Buildings
{
    public static class ExplorerPlatformTask
    {
        /// <summary>
        /// All three checks must hold. The cheap quadrant-level and building checks run only after
        /// the sector scan has found reachable work.
        /// </summary>
        public static bool PreconditionFulfilled(Context<Agent> context) =>
            ExistsSectorWithUnexploredTile(context) &&
            CanExplore(context) &&
            context.Environment.AssignedBuildings.IsInSight<ExplorerPlatform>();

        /// <summary>
        /// An exploration rate below 1 means the agent's quadrant still has unexplored area.
        /// </summary>
        private static bool CanExplore(Context<Agent> context) =>
            context.Environment.Sectors.GetExplorationRate(context.Subject.QuadrantId) < 1;

        /// <summary>
        /// Keeps unreserved sectors in the agent's quadrant with at least one Hidden tile. It
        /// counts as work only if the pathfinder reaches at least one of their edge positions.
        /// </summary>
        private static bool ExistsSectorWithUnexploredTile(Context<Agent> context) =>
            context.Environment.Sectors
                .GetUnreservedSectors(context.Subject.QuadrantId)
                .Where(sector => context.Environment.Sectors
                    .GetTilesInSector(sector)
                    .Any(tile => tile.Exploration.Status == TileExplorationStatus.Hidden))
                .SelectMany(sector => sector.EdgePositions)
                .Any(position => context.Environment.Pathfinding.PathExists(position));

        /// <summary>
        /// Ranks candidate sectors by the distance from the agent to the sector's nearest edge
        /// position. Returns null when no unreserved sector has a hidden tile; reachability is not
        /// checked here.
        /// </summary>
        private static Sector GetClosestSectorWithUnexploredTile(Context<Agent> context)
        {
            var agent = context.Subject;
            return context.Environment.Sectors
                .GetUnreservedSectors(agent.QuadrantId)
                .Where(sector => context.Environment.Sectors
                    .GetTilesInSector(sector)
                    .Any(tile => tile.Exploration.Status == TileExplorationStatus.Hidden))
                .OrderBy(sector =>
                    sector.EdgePositions.GetClosestPositionTo(agent.CurrentPosition).DistanceTo(agent.CurrentPosition))
                .FirstOrDefault();
        }

        /// <summary>
        /// A null sector counts as not containing the agent, so callers can pass the result of
        /// GetClosestSectorWithUnexploredTile directly.
        /// </summary>
        private static bool IsInSector(Context<Agent> context, Sector sector)
        {
            var agent = context.Subject;
            return sector != null && sector.Positions.Contains(agent.CurrentPosition);
        }

        private static bool PathExistsToSector(Context<Agent> context, Sector sector) => 
            sector.EdgePositions.Any(position => context.Environment.Pathfinding.PathExists(position));

        /// <summary>
        /// The selector tries its branches top to bottom and runs the first whose condition holds.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.ExplorerPlatformTask)
            .Selector("Select")
                .IsOnAssignedBuilding<ExplorerPlatform>()
                .And(context => context.Subject.RecentlyExploredSector)
                .Do(BehaviourStep.ExplorerPlatform_PreparingToExplore, context =>
                {
                    // Clearing the flag on the platform lets the next tick fall through to the
                    // exploring branches instead of the return branch.
                    context.Subject.RecentlyExploredSector = false;
                    return Status.Success;
                })
                .End()
            .Condition("Agent has recently explored a sector and is not on building",
                context => context.Subject.RecentlyExploredSector &&
                           !context.Environment.AssignedBuildings.IsOn<ExplorerPlatform>())
                .GoToAssignedBuilding<ExplorerPlatform>(id: 1, step: BehaviourStep.ExplorerPlatform_ReturningToPlatform)
                    .AndPerform(AgentAnimation.WalkWithLongRightHandEquipment, RightHandEquipment.ExplorerStick)
                .End()
            .Condition("Agent is at an unexplored sector",
                context =>
                {
                    var agent = context.Subject;

                    // An agent that already holds a reservation keeps exploring that sector
                    // without re-ranking candidates.
                    if (context.Environment.Sectors.GetSectorReservedFor(agent.QuadrantId, agent.Id) != null)
                    {
                        return true;
                    }

                    var closestSector = GetClosestSectorWithUnexploredTile(context);

                    // Also covers a null closest sector, since IsInSector returns false for null.
                    if (!IsInSector(context, closestSector))
                    {
                        return false;
                    }

                    // Reserving removes the sector from every agent's GetUnreservedSectors. This
                    // includes this agent, which is why the reservation check above runs first.
                    closestSector.ReserveExplorer(agent.Id);

                    return true;
                })
                    .Do(
                        id: 2,
                        step: BehaviourStep.ExplorerPlatform_ExploringSector,
                        durationFunc: context => 
                            context.Balancing.Buildings.ExplorerPlatform.Task.ExploringDurationInTicks *
                            context.Modifiers.Buildings.ExplorerPlatform.Task.ExploringDurationMultiplier,
                        allowInterruptionEveryFunc: context =>
                            context.Balancing.Buildings.ExplorerPlatform.Task.ExploringInterruptionIntervalTicks,
                        context =>
                        {
                            // The sector is found from the agent's current position. The
                            // reservation is released before the sector is marked explored.
                            // Setting the flag sends the agent back to the platform next.
                            var sector = context.Environment.Sectors.GetSector(context.Subject.CurrentPosition);
                            sector.ReleaseExplorer();
                            context.Environment.Sectors.Explore(sector);
                            context.Subject.RecentlyExploredSector = true;
                            return Status.Success;
                        })
                        .AndPerform(AgentAnimation.Exploring, RightHandEquipment.ExplorerStick)
                        .OnAbort(context =>
                        {
                            // Releases the reservation on interruption so the sector becomes
                            // available again. The flag is reset so the agent does not treat the
                            // sector as explored.
                            if (context.Environment.Sectors.TryGetSectorReservedByAgent(context.Subject, out var agentReservedSector))
                            {
                                agentReservedSector.ReleaseExplorer();
                                context.Subject.RecentlyExploredSector = false;
                            }
                        })
                    .End()
            .Condition("A sector with unexplored tile is present, agent is not currently on it",
                context =>
                {
                    // Only applies while the agent is outside the closest sector; being inside is
                    // handled by the exploring branch.
                    var closestSector = GetClosestSectorWithUnexploredTile(context);

                    if (IsInSector(context, closestSector))
                    {
                        return false;
                    }

                    return closestSector != null && PathExistsToSector(context, closestSector);
                })
                .GoTo(id: 3, step: BehaviourStep.ExplorerPlatform_GoingTowardsUnexploredSector,
                    movementFunc: context =>
                    {
                        // Targets the sector position nearest the agent. This may be any of its
                        // positions, not only an edge position.
                        var closestPosition = GetClosestSectorWithUnexploredTile(context)
                            .Positions.GetClosestPositionTo(context.Subject.CurrentPosition);

                        return context.Environment.Pathfinding.NextTowards(closestPosition);
                    })
                .AndPerform(AgentAnimation.WalkWithLongRightHandEquipment, RightHandEquipment.ExplorerStick)
                .End()
            .Condition("Else", _ => true)
                .Do(BehaviourStep.ExplorerPlatform_NoUnexploredSectors, context =>
                {
                    // Without reachable unexplored sectors, the agent's behaviour is cleared so
                    // something else can be assigned.
                    context.Subject.CurrentBehaviour = BehaviourType.None;
                    return Status.Success;
                })
                .AndPerform(AgentAnimation.Idle)
            .End()
            .End()
            .Build();
    }
}
