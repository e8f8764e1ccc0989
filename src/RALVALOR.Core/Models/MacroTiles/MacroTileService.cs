/*
 * Places decorative macro tiles over groups of same-type tiles and keeps a lookup from each
 * covered position to its macro tile. Placement runs tile type by tile type; for each biome and
 * style group it tries every size in turn at shuffled centers, and a position claimed earlier
 * can't be used again. Save writes every macro tile to the repository, and Load rebuilds them from
 * saved DTOs, taking biome, type and style from the tile service, which therefore needs the tiles
 * at those centers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using Zenject;
using RALVALOR.Core.Persistence;
using static RALVALOR.Core.Models.MacroTiles.MacroTileSize;
using static RALVALOR.Core.Models.MacroTiles.MacroTileSizeExtensions;
using static RALVALOR.Core.Models.Tiles.TileTypeExtensions;

namespace RALVALOR.Core.Models.MacroTiles
{
    public class MacroTileService : IMacroTileService, IPersistenceService
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(MacroTileService));

        /// <summary>
        /// Every covered position maps to its macro tile, so a large macro tile appears under many
        /// keys.
        /// </summary>
        private readonly IDictionary<Position, MacroTile> _macroTileByPosition =
            new Dictionary<Position, MacroTile>();

        /// <summary>
        /// Each macro tile once; this is the list Save writes.
        /// </summary>
        private readonly IList<MacroTile> _macroTiles = new List<MacroTile>();

        private readonly IMacroTileGraphics _macroTileGraphics;
        private readonly IMacroTileRepository _repository;
        private readonly ITileService _tileService;

        [Inject]
        public MacroTileService(IMacroTileRepository repository, ITileService tileService,
            IMacroTileGraphics macroTileGraphics)
        {
            _macroTileGraphics = macroTileGraphics;
            _repository = repository;
            _tileService = tileService;
        }

        public void PlaceAll() => PlaceAllAsync().IterateAll();

        /// <summary>
        /// Yields after each tile type so a caller can spread placement over several frames;
        /// PlaceAll drives the same steps through IterateAll.
        /// </summary>
        public IEnumerator PlaceAllAsync()
        {
            CreateMacroTiles<ForestTile>();
            yield return null;

            CreateMacroTiles<PlainTile>();
            yield return null;

            CreateMacroTiles<RockTile>();
            yield return null;

            CreateMacroTiles<PoppyFieldTile>();
            yield return null;

            CreateMacroTiles<MushroomSwampTile>();
            yield return null;

            CreateMacroTiles<ToadPondTile>();
            yield return null;

            CreateMacroTiles<CopperOreTile>();
            yield return null;

            CreateMacroTiles<RuinTile>();
            yield return null;
        }

        public bool TryGetMacroTile(Position position, out MacroTile macroTile) =>
            _macroTileByPosition.TryGetValue(position, out macroTile);

        public IEnumerable<Position> GetAllPositions(MacroTileSize size) => _macroTileByPosition
            .Where(pair => pair.Value.Size == size)
            .Select(pair => pair.Key);

        private void CreateMacroTiles<T>(params MacroTileSize[] sizes) where T : ITile
        {
            // No sizes given means all MacroTileSize values, in their enum order, which is also
            // the order in which they claim positions.
            if (sizes.Length == 0)
            {
                sizes = Enums.GetValues<MacroTileSize>().ToArray();
            }

            var stopwatch = Stopwatch.StartNew();

            foreach (var tilesOfType in _tileService
                .GetTilesOfType<T>()
                .GroupBy(key => (key.Biome, key.Style)))
            {
                var (biome, style) = tilesOfType.Key;
                var allPositions = tilesOfType.Select(t => t.Position).ToHashSet();
                // Shared across all sizes of this group, so positions claimed by the first sizes
                // are off limits to later ones.
                var takenPositions = new HashSet<Position>();

                var tileType = tilesOfType.First().Type;

                // Unless the type allows edge placement, a position qualifies only when all its
                // neighbours belong to the same biome and style group.
                bool CanPlaceAt(Position position) => tileType.CanPlaceMacroTilesAtEdge()
                                                      || position.NeighbouringPositions.All(p => allPositions.Contains(p));

                foreach (var size in sizes)
                {
                    int numberOfSprites = _macroTileGraphics.GetNumberOfMacroTileSprites(biome, tileType, style, size);

                    // Sizes without sprites for this biome, type and style are skipped.
                    if (numberOfSprites == 0)
                    {
                        continue;
                    }

                    // A fresh shuffle per size varies where macro tiles appear between runs.
                    foreach (var center in allPositions.ToList().Shuffle())
                    {
                        // Don't create another macro tile at the same position
                        if (takenPositions.Contains(center))
                        {
                            continue;
                        }

                        // Don't create another macro tile to the edge
                        if (!CanPlaceAt(center))
                        {
                            // Edge positions are marked taken so later sizes skip them without
                            // checking again.
                            takenPositions.Add(center);
                            continue;
                        }

                        var positions = size.GetPositions(center).ToArray();

                        // Every footprint tile must itself be placeable, in the group and free;
                        // e.g. MediumTriangle at c needs c, c.Left and c.UpLeft, and once placed
                        // all three are taken, so a later Small can't land on them.
                        if (positions.All(p => CanPlaceAt(p) && allPositions.Contains(p) && !takenPositions.Contains(p)))
                        {
                            positions.ForEach(p => takenPositions.Add(p));

                            var macroTile = new MacroTile(biome, tileType, style, size, center,
                                Util.Randomness.Random.Range(0, numberOfSprites - 1));
                            Add(macroTile);
                        }
                    }
                }
            }

            stopwatch.Stop();
            Logger.LogDebug($"Placing of macro tiles for {typeof(T)} done in {stopwatch.ElapsedMilliseconds}ms");
        }

        public void Save()
        {
            // The repository is cleared first so macro tiles no longer held here don't stay saved.
            _repository.RemoveAll();
            _macroTiles.ForEach(model => _repository.Save(model.ToDto()));
        }

        public void Load() => _repository.FindAll().ForEach(dto =>
        {
            // The saved center array is turned back into a Position, and the tile there supplies
            // biome, type and style.
            var center = Position.Of(dto.Id);

            var tile = _tileService.Get(center);
            var macroTile = new MacroTile(tile.Biome, tile.Type, tile.Style, dto.Size, center, dto.SpriteIndex);
            Add(macroTile);
        });

        private void Add(MacroTile macroTile)
        {
            foreach (var position in macroTile.Size.GetPositions(macroTile.Center))
            {
                // Indexer assignment overwrites any earlier macro tile at the same position
                // instead of throwing.
                _macroTileByPosition[position] = macroTile;
            }

            _macroTiles.Add(macroTile);
        }
    }
}
