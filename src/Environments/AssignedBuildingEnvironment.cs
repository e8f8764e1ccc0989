/*
 * Limits a building view to the one building the agent is assigned to. Extract keeps a tile's
 * building only when it is that building. InSight returns the building's positions that survive
 * the restriction and can be reached, or nothing when the building is missing, of another type or
 * fails the condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Environments
{
    public class AssignedBuildingEnvironment : BuildingsEnvironment<Agent>
    {
        public AssignedBuildingEnvironment(IPathfindingEnvironment pathfinding, Agent subject, ITileService tileService, IBuildingService buildingService) : base(pathfinding, subject, tileService, buildingService) { }

        protected override IEnumerable<IBuilding> Extract(ITile tile)
        {
            if (tile.Building.IsPresent)
            {
                // Filter keeps the assigned building only when it equals the tile's building, so a
                // tile of any other building yields nothing.
                var building = Subject.AssignedBuilding.Filter(b => b == tile.Building.Value);
                if (building.IsPresent)
                {
                    yield return tile.Building.Value;
                }
            }
        }

        protected override IEnumerable<Position> InSight<T>(Func<T, bool> condition)
        {
            if (Subject.AssignedBuilding.IsEmpty || !(Subject.AssignedBuilding.Value is T) || !condition((T)Subject.AssignedBuilding.Value))
            {
                WithRestriction(null);
                return Enumerable.Empty<Position>();
            }
            // Unlike the general building view, this makes no explored or walkable check before
            // pathfinding.
            return Restrict(Subject.AssignedBuilding.Value.Positions)
                .Where(to => Pathfinding.PathExists(to));
        }
    }
}
