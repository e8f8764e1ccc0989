/*
 * Two ways to place mountains: pathfinding over Perlin noise, or random neighbours.
 */
namespace RALVALOR.Core.Maps.Generators
{
    public enum PlaceMountainAlgorithm
    {
        PerlinNoisePathfinding,
        RandomNeighbour
    }
}
