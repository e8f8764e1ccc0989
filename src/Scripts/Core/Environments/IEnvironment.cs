/*
 * Bundles the world queries available to one subject of type T: pathfinding, quadrants, sectors,
 * the monument, and one ITypeEnvironment per kind of world object, such as buildings, animals,
 * resource tiles, water and locust hives. Each type environment pairs the object interface it
 * searches with the subject doing the searching.
 */
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Locust.Hives;
using RALVALOR.Core.Models.Tiles.GrowingResources.CopperOre;
using RALVALOR.Core.Models.Tiles.GrowingResources.Forest;
using RALVALOR.Core.Models.Tiles.GrowingResources.Mushrooms;
using RALVALOR.Core.Models.Tiles.GrowingResources.Poppies;
using RALVALOR.Core.Models.Tiles.GrowingResources.Relic;
using RALVALOR.Core.Models.Tiles.GrowingResources.Rocks;
using RALVALOR.Core.Models.Tiles.GrowingResources.Toads;
using RALVALOR.Core.Models.Tiles.Water;

namespace RALVALOR.Core.Environments
{
    public interface IEnvironment<T> where T : ISubject
    {
        IPathfindingEnvironment Pathfinding { get; }
        IQuadrantEnvironment Quadrants { get; }
        ISectorEnvironment Sectors { get; }
        ITypeEnvironment<IBuilding, T> Buildings { get; }
        /// <summary>
        /// Unlike the other type environments, this one is bound to an Agent subject whatever T is.
        /// </summary>
        ITypeEnvironment<IBuilding, Agent> AssignedBuildings { get; }
        ITypeEnvironment<IAnimal, T> Animals { get; }
        ITypeEnvironment<ITrees, T> Forest { get; }
        ITypeEnvironment<IMushrooms, T> Mushrooms { get; }
        ITypeEnvironment<IToads, T> Toads { get; }
        ITypeEnvironment<IPoppies, T> Poppies { get; }
        ITypeEnvironment<IRocks, T> Rocks { get; }
        ITypeEnvironment<ICopperOre, T> CopperOre { get; }
        ITypeEnvironment<IRelic, T> Ruins { get; }
        /// <summary>
        /// Tiles and Agents are exposed as concrete classes and not as interfaces.
        /// </summary>
        TilesEnvironment<T> Tiles { get; }
        ITypeEnvironment<ITileWater, T> Water { get; }
        AgentsEnvironment Agents { get; }
        ITypeEnvironment<ILocustHive, T> LocustHives { get; }
        IMonumentEnvironment Monument { get; }
    }
}
