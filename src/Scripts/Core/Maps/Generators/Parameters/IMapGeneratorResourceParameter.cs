/*
 * Resource placement settings: the tile type, the cluster size and a min-max count, plus the
 * inherited distance-from-center settings.
 */
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Maps.Generators.Parameters
{
    public interface IMapGeneratorResourceParameter : IDistanceFromCenterParameter
    {
        TileType Type { get; }
        int ClusterSize { get; }
        
        int NumberOfResourcesMin { get; }
        
        int NumberOfResourcesMax { get; }
    }
}
