/*
 * Water across the whole map. It lists land and water tile clusters. It raises levels to a target
 * share of water tiles and lowers them. It answers position queries for the cluster, whether two
 * positions share a land cluster, whether a position is in water, and whether it is connected to
 * water of a given level.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Models.Water
{
    public delegate void WaterClusterChangedHandler();
    /// <summary>
    /// This delegate has the same name as WaterLevelChangedHandler in the Tiles.Water namespace but
    /// takes a WaterChangeMode, so a file that imports both namespaces has to qualify the name.
    /// </summary>
    public delegate void WaterLevelChangedHandler(WaterChangeMode changeMode);
    
    public interface IWaterService
    {
        IList<TileCluster> LandClusters { get; }
        IList<TileCluster> WaterClusters { get; }
        event WaterClusterChangedHandler OnWaterClusterChanged;
        event WaterLevelChangedHandler OnWaterLevelChanged;
        void RaiseWaterLevels(float newPercentageOfTilesWithWater);
        void LowerWaterLevels();
        bool IsInSameLandCluster(Position position, Position otherPosition);
        bool IsInWater(Position position);
        bool IsPositionConnectedToWaterOfLevel(Position position, WaterLevel waterLevel);
        TileCluster ClusterAt(Position position);
    }
}
