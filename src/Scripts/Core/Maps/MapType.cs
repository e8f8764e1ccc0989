/*
 * The kinds of map to play on, from playground and balancing maps to a generated one.
 */
namespace RALVALOR.Core.Maps
{
    public enum MapType
    {
        PlaygroundMap,
        GameplayMap,
        LateGameMap,
        BalancingMap,
        GeneratedMap
    }
}
