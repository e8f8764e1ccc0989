/*
 * Unity-serializable snapshot of one tile, filled by each tile's ToDto and read back through plain
 * getters when loading. Unity saves private SerializeField fields under their field names, so the
 * fields carry short names. Renaming any field changes its saved key and stops data saved under
 * the old name from being read.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Tiles {
    [Serializable]
    public class TileDto : IDto<int[]> {
        /// <summary>
        /// Position as an int array; it also serves as the DTO's Id.
        /// </summary>
        [SerializeField] private int[] p;
        [SerializeField] private TileType t;
        [SerializeField] private TileStyle st;
        [SerializeField] private Biome b;
        /// <summary>
        /// Current resource count; 0 for tiles without resources, such as plains.
        /// </summary>
        [SerializeField] private int r;
        [SerializeField] private List<int> h;
        [SerializeField] private TileExplorationStatus s;
        [SerializeField] private int v;
        [SerializeField] private float hl;
        [SerializeField] private WaterLevel wl;
        [SerializeField] private int wlt;
        [SerializeField] private bool wls;
        /// <summary>
        /// Resource count at creation, which tile kinds taking an original count use to restore
        /// their starting amount.
        /// </summary>
        [SerializeField] private int orc;
        [SerializeField] private TileHoleState hs;

        public TileDto(
            TileType type,
            TileStyle style,
            Biome biome,
            int[] position,
            int numberOfResources,
            List<int> harvesters,
            TileExplorationStatus explorationStatus,
            int explorationTicksVisible,
            float heightLevel,
            WaterLevel waterLevel,
            int waterCreatedAtTick,
            bool waterHasSpawned,
            int originalResourceCount,
            TileHoleState holeState
        ) {
            p = position;
            t = type;
            st = style;
            b = biome;
            r = numberOfResources;
            h = harvesters;
            s = explorationStatus;
            v = explorationTicksVisible;
            hl = heightLevel;
            wl = waterLevel;
            wlt = waterCreatedAtTick;
            wls = waterHasSpawned;
            orc = originalResourceCount;
            hs = holeState;
        }

        /// <summary>
        /// The empty constructor lets a serializer create an instance and then fill its fields.
        /// </summary>
        public TileDto() { }

        /// <summary>
        /// Returns the same array as Position with no copy, so changing the contents through one
        /// changes the other.
        /// </summary>
        public int[] Id => p;

        public int[] Position => p;
        public TileType Type => t;
        public TileStyle Style => st;
        public Biome Biome => b;
        public int NumberOfResources => r;
        public List<int> Harvesters => h;
        public TileExplorationStatus ExplorationStatus => s;
        public int ExplorationTicksVisible => v;
        public float HeightLevel => hl;
        public WaterLevel WaterLevel => wl;
        public int WaterCreatedAtTick => wlt;
        public bool WaterHasSpawned => wls;
        public int OriginalResourceCount => orc;
        public TileHoleState HoleState => hs;
    }
}
