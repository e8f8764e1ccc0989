/*
 * Places, tracks and updates decorative props on map tiles, keyed by center position.
 * PlaceAllDecorationsAsync runs placement for forest, plain and ruin tiles in that order. Each
 * pass groups tiles by biome and style, and each group's settings decide the eligible positions,
 * how many to fill and which type to pick. After Initialize, a placed building destroys
 * decorations whose center it covers, and changes to the hidden categories switch decorations on
 * or off. Destroyed decorations stay in the dictionary and still block their neighbours during
 * placement.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Graphics;
using RALVALOR.Core.Models.Graphics.Profiles.Decorations;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;
using Zenject;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.TileDecorations
{
    public class DecorationService : IDecorationService, IInitializable
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(DecorationService));

        private readonly ITileService _tileService;
        private readonly IDecorationFactory _decorationFactory;
        private readonly ITileDecorationGraphics _tileDecorationGraphics;
        private readonly IBuildingService _buildingService;
        private readonly IGraphicsProfilesService _graphicsProfilesService;
        /// <summary>
        /// Holds one decoration per position; adding at an occupied center replaces the earlier
        /// entry.
        /// </summary>
        private readonly IDictionary<Position, IDecoration> _decorations = new Dictionary<Position, IDecoration>();

        [Inject]
        public DecorationService(IDecorationFactory decorationFactory, ITileService tileService,
            ITileDecorationGraphics tileDecorationGraphics, IBuildingService buildingService,
            IGraphicsProfilesService graphicsProfilesService)
        {
            _tileService = tileService;
            _decorationFactory = decorationFactory;
            _tileDecorationGraphics = tileDecorationGraphics;
            _buildingService = buildingService;
            _graphicsProfilesService = graphicsProfilesService;
        }

        public void AddDecoration(DecorationType type, Position centerPosition, int? id = null)
        {
            var decoration = _decorationFactory.Create(type, centerPosition, id);
            _decorations[centerPosition] = decoration;
        }

        /// <summary>
        /// Used as a Unity coroutine, with each pass running in its own frame. Later passes see
        /// decorations from earlier passes in their neighbour check.
        /// </summary>
        public System.Collections.IEnumerator PlaceAllDecorationsAsync()
        {
            CreateDecorations<ForestTile>();
            yield return null;
            CreateDecorations<PlainTile>();
            yield return null;
            CreateDecorations<RuinTile>();
            yield return null;
        }

        private void CreateDecorations<T>() where T : ITile
        {
            var stopWatch = Stopwatch.StartNew();
            // Each biome and style group is handled with its own settings object.
            var groupedDecorations = _tileService.GetTilesOfType<T>().GroupBy(key => Tuple.Create(key.Biome, key.Style));
            foreach (var groupedTiles in groupedDecorations)
            {
                var eligiblePositions = groupedTiles.Select(t => t.Position).ToHashSet();
                // The group's tile type comes from its first tile; GroupBy never produces empty
                // groups.
                var exampleTile = groupedTiles.First();
                var type = exampleTile.Type;
                var (biome, style) = groupedTiles.Key;
                var tileTypeBiomeSettings = _tileDecorationGraphics.GetDecorationSettings(biome, type, style);
                // If a group has no settings, it gets no decorations.
                if (tileTypeBiomeSettings != null)
                {
                    if (tileTypeBiomeSettings.BonusRadius > 0)
                    {
                        // Adds positions within the radius of any group tile that are not group
                        // tiles themselves.
                        var bonusPositions = GetBonusPositions(eligiblePositions, tileTypeBiomeSettings.BonusRadius);
                        if (tileTypeBiomeSettings.OnlyUseBonusRadius)
                        {
                            // With OnlyUseBonusRadius set, only the surrounding ring is eligible
                            // and the group's own tiles are dropped.
                            eligiblePositions = bonusPositions.ToHashSet();
                        }
                        else
                        {
                            eligiblePositions.UnionWith(bonusPositions);
                        }
                    }

                    // With 25 eligible positions and frequency 0.1, CeilToInt(2.5) gives 3. Any
                    // non-empty set with a positive frequency targets at least 1.
                    var tilesToDecorate = Mathf.CeilToInt(eligiblePositions.Count * tileTypeBiomeSettings.Frequency);
                    // Shuffling decides which positions are tried first, so results differ between
                    // runs.
                    var possiblePositions = eligiblePositions.ToList().Shuffle();
                    var numberOfPlacedDecorations = 0;
                    foreach (var tile in possiblePositions)
                    {
                        var placeDecoration = true;

                        // Any entry on a neighbouring position blocks placement, including
                        // destroyed ones and those from earlier groups or passes, unless the
                        // settings ignore neighbours.
                        foreach (var tuple in tile.NeighbouringPositions)
                        {
                            if (_decorations.ContainsKey(tuple) && !tileTypeBiomeSettings.IgnoreNeighbourDecorations)
                            {
                                placeDecoration = false;
                                break;
                            }
                        }

                        if (placeDecoration)
                        {
                            // Bonus positions can lie off the map; a skipped position does not
                            // count toward the target.
                            if (!DecorationCanBePlacedAt(tile))
                            {
                                continue;
                            }

                            var decorationType = tileTypeBiomeSettings.GetSelection();
                            AddDecoration(decorationType, tile);

                            numberOfPlacedDecorations++;
                            // Placement stops at the target. If too few positions qualify, fewer
                            // decorations are placed.
                            if (numberOfPlacedDecorations == tilesToDecorate) break;
                        }
                    }
                }
            }

            stopWatch.Stop();
            Logger.LogDebug($"Placing of decorations for {typeof(T)} done in {stopWatch.ElapsedMilliseconds}ms");
        }

        public IEnumerable<IDecoration> GetDecorations()
        {
            // Destroyed decorations are included; callers such as the persistence service filter
            // them out.
            return _decorations.Values;
        }

        public bool TryGetDecoration(Position position, out IDecoration decoration)
        {
            // Returns false for a destroyed decoration, even though the out value is still set.
            return _decorations.TryGetValue(position, out decoration) && !decoration.Destroyed;
        }

        public void Initialize()
        {
            _buildingService
                .OnBuildingPlacedAsObservable()
                .SmartObserveOnMainThread()
                .Subscribe(b =>
                {
                    // Only centers are checked, so a decoration is destroyed only if its center is
                    // one of the building's positions.
                    var decorationPositions = _decorations.Values.Select(d => d.Center).ToHashSet();
                    var buildingPositions = b.Positions;
                    var intersect = decorationPositions.Intersect(buildingPositions);
                    var intersectingDecorations = intersect.ToList().Where(position => _decorations.ContainsKey(position)).Select(position => _decorations[position]);
                    foreach (var decoration in intersectingDecorations)
                    {
                        decoration.Destroy();
                    }
                })
                .AddToScene();

            _graphicsProfilesService
                .EffectiveProfile
                .Decorations
                .OnHiddenDecorationCategoriesChangedAsObservable()
                .Subscribe(HandleDecorationVisibility)
                .AddToScene();
        }

        private void HandleDecorationVisibility(ISet<DecorationCategory> hiddenDecorationCategories)
        {
            // SetVisibility is called only when a decoration's state must flip, so decorations
            // already in the right state are left alone.
            _decorations.Values.ForEach(decoration =>
            {
                var isVisible = decoration.IsVisible;
                var hidden = hiddenDecorationCategories.Contains(decoration.Type.ToDecorationCategory());
                if (isVisible && hidden)
                {
                    decoration.SetVisibility(false);
                }

                if (!isVisible && !hidden)
                {
                    decoration.SetVisibility(true);
                }
            });
        }

        private bool DecorationCanBePlacedAt(Position desiredPosition)
        {
            return _tileService.Exists(desiredPosition);
        }

        /// <summary>
        /// The HashSet removes duplicates where the rings of nearby positions overlap.
        /// </summary>
        private ISet<Position> GetBonusPositions(ISet<Position> allPositions, int radius)
        {
            var bonusPositions = new HashSet<Position>();
            foreach (var position in allPositions)
            {
                position.WithinDistance(radius).Where(neighbour => !allPositions.Contains(neighbour)).ForEach(pos => bonusPositions.Add(pos));
            }

            return bonusPositions;
        }
    }
}
