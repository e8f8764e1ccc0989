/*
 * Offers a subject's view of buildings. All and InSight start from the building service's list for
 * a type, keep buildings whose quadrant matches the subject and pass the result through the
 * inherited restriction. InSight then turns the matching buildings into their tile positions and
 * keeps those that are explored, walkable and reachable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Environments
{
    public class BuildingsEnvironment<TS> : TypeEnvironment<IBuilding, TS> where TS : ISubject
    {
        private readonly IBuildingService _buildingService;

        public BuildingsEnvironment(IPathfindingEnvironment pathfinding, TS subject, ITileService tileService, IBuildingService buildingService) : base(pathfinding, subject, tileService)
        {
            _buildingService = buildingService;
        }

        protected override IEnumerable<IBuilding> Extract(ITile tile)
        {
            if (tile.Building.IsPresent)
            {
                yield return tile.Building.Value;
            }
        }

        public override IEnumerable<T> All<T>() =>
            Restrict(_buildingService.GetBuildingsOfType<T>()
                .Where(building => Subject.QuadrantMatches(building.QuadrantId)));

        /// <summary>
        /// A building covering several tiles can add one position per qualifying tile. Restrict is
        /// applied here to positions rather than to buildings.
        /// </summary>
        protected override IEnumerable<Position> InSight<T>(Func<T, bool> condition) =>           
            Restrict(_buildingService.GetBuildingsOfType<T>()
                .Where(building => Subject.QuadrantMatches(building.QuadrantId))
                .Where(condition)
                .SelectMany(b => b.Positions))
                .Select(TileService.Get)
                .Where(tile => tile.IsExplored && tile.HoleState.IsWalkable())
                .Select(tile => tile.Position)
                .Where(to => Pathfinding.PathExists(to));
    }
}
