/*
 * Rx and audio helpers for tiles: two wrap tile events as observables, and one maps a tile to a
 * walking-surface sound value.
 */
using System;
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Water;
using UniRx;

namespace RALVALOR.Core.Models.Tiles {
    public static class TileExtensions {
        /// <summary>
        /// Subscribing attaches a handler to OnBuildingPlacedOnTile and disposing detaches it. Each
        /// subscription therefore receives only the buildings placed while it is active.
        /// </summary>
        public static IObservable<IBuilding> OnBuildingPlacedOnTileAsObservable(this ITile tile) {
            return Observable.FromEvent<BuildingPlacedOnTileHandler, IBuilding>(
                h => b => {
                    h(b);
                },
                h => tile.OnBuildingPlacedOnTile += h,
                h => tile.OnBuildingPlacedOnTile -= h
            );
        }

        public static FabricSurfaceTypeSwitchValue ToFabricWalkingSurfaceTypeSwitchValue(this ITile tile) {
            // Any water level other than None wins over the tile type, so a flooded forest sounds
            // like water.
            if (tile.TileWater.WaterLevel != WaterLevel.None) {
                return FabricSurfaceTypeSwitchValue.Water;
            }

            // Only Plain and Forest have their own values. Every other type, such as rock or
            // mountain, falls back to Plain.
            return tile.Type switch {
                TileType.Plain => FabricSurfaceTypeSwitchValue.Plain,
                TileType.Forest => FabricSurfaceTypeSwitchValue.Forest,
                _ => FabricSurfaceTypeSwitchValue.Plain
            };
        }
        
         /// <summary>
         /// Same pattern for OnHoleMade, which fires on every change of hole state.
         /// </summary>
         public static IObservable<ITile> OnHoleMadeAsObservable(this ITile tile) {
             return Observable.FromEvent<HoleMadeHandler, ITile>(
                 h => t => {
                     h(t);
                 },
                 h => tile.OnHoleMade += h,
                 h => tile.OnHoleMade -= h
             );
         }
    }
}
