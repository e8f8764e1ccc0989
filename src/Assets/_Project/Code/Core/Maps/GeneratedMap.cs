/*
 * Builds a fresh game world. The base map's starting resources and tier come first. A Perlin-noise
 * generator then produces tile types, styles, resource counts, heights and herd spots, which
 * become tiles, macro tiles and decorations before the area around the centre is explored. After
 * that the fire goes on the centre and agents around it, the early tutorial starts and the night
 * horn is activated, all stepped through one enumerator so loading can pause between stages.
 */
using System.Collections;
using System.Diagnostics;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Maps.Generators;
using RALVALOR.Core.Maps.Generators.Parameters;
using RALVALOR.Core.Models.NightHorn;
using RALVALOR.Core.Models.Tutorials;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.Logging;
using static RALVALOR.Core.Util.EnumeratorExtensions;

namespace RALVALOR.Core.Maps
{
    using Models.Agents;
    using Models.Animals;
    using Models.Buildings.Types;
    using Models.Maps;
    using Models.Tiles;
    using Util;
    using Zenject;

    public class GeneratedMap : Map
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(GeneratedMap));
        [Inject] private ITutorialsService _tutorialsService = default!;
        private readonly IMapGenerator _mapGenerator;

        [Inject]
        public GeneratedMap(
            MapConfiguration mapConfiguration,
            MapGeneratorParameter mapGeneratorParameter,
            Balancing balancing,
            ITileService tileService,
            IAgentService agentService,
            IMapShapeService mapShapeService
        ) : base(mapConfiguration, balancing, mapShapeService, tileService, agentService)
        {
            PerlinNoiseMapGenerator generator =
                new PerlinNoiseMapGenerator(
                    mapShapeService,
                    mapGeneratorParameter,
                    PlaceMountainAlgorithm.RandomNeighbour,
                    new Generators.Noise.PerlinNoiseFunc(),
                    balancing);
            // The noise generator is wrapped in RetryingMapGenerator, and all later stages read
            // its results through _mapGenerator.
            _mapGenerator = new RetryingMapGenerator(generator, GameSettings.LogMapGenerationRetries);
        }

        protected override IEnumerator CreateInitialStateAsync()
        {
            IEnumerator initialStateEnumerator = base.CreateInitialStateAsync();
            // Each nested enumerator is stepped by hand and every inner step is passed on as a
            // null yield, so one outer step matches one inner step and inner yield values are
            // dropped.
            while (initialStateEnumerator.MoveNext())
            {
                yield return null;
            }

            // Generation must finish before PlaceTilesAsync and PlaceAntelopeHerds read the
            // generator's results.
            IEnumerator mapGeneratorEnumerator = _mapGenerator.GenerateAsync();
            while (mapGeneratorEnumerator.MoveNext())
            {
                yield return null;
            }

            IEnumerator placeTilesEnumerator = PlaceTilesAsync();
            while (placeTilesEnumerator.MoveNext())
            {
                yield return null;
            }

            PlaceAntelopeHerds();
            yield return null;
            PlaceBuildings();
            yield return null;
            // Agents are placed after the fire, which stands on the centre that PlaceAgents leaves
            // free.
            PlaceAgents();
            yield return null;
            StartTutorial();
            yield return null;
            NightHornService.Activate(NightHornMode.Initial);
            yield return null;
        }

        /// <summary>
        /// Radius 1 puts the first agents on the ring right around the fire.
        /// </summary>
        protected override int DistanceFromFireToPlaceAgents => 1;

        private IEnumerator PlaceTilesAsync()
        {
            int loopCounter = 0;
            // Styles, Resources and HeightMap are indexed by each position taken from Types, so
            // they need an entry for every generated position.
            foreach ((Position position, TileType type) in _mapGenerator.Types)
            {
                PlaceTile(type, _mapGenerator.Styles[position], position, _mapGenerator.Resources[position],
                    _mapGenerator.HeightMap[position]);
                // Stay responsive while placing tiles
                if (++loopCounter % 100 == 0)
                {
                    // One yield per 100 tiles, e.g. 250 tiles yield after the 100th and 200th, not
                    // after the last.
                    yield return null;
                }
            }

            IEnumerator macroTileEnumerator = MacroTileService.PlaceAllAsync();
            while (macroTileEnumerator.MoveNext())
            {
                yield return null;
            }

            IEnumerator decorationEnumerator = DecorationService.PlaceAllDecorationsAsync();
            while (decorationEnumerator.MoveNext())
            {
                yield return null;
            }

            // Exploration runs after macro tiles and decorations and before
            // TileService.AllTilesPlaced, whose run time is measured with the stopwatch and logged
            // in milliseconds.
            ExploreAreaAroundCenter();
            yield return null;

            Stopwatch stopwatch = Stopwatch.StartNew();
            TileService.AllTilesPlaced();
            stopwatch.Stop();
            Logger.LogDebug($"All tiles placed in {stopwatch.ElapsedMilliseconds}ms");

            yield return null;
        }

        private void PlaceAntelopeHerds()
        {
            foreach ((Position position, HerdSize size) in _mapGenerator.AntelopeHerds)
            {
                PlaceAntelopeHerd(position, size);
            }
        }

        /// <summary>
        /// Only the fire at the centre; overrides add further buildings after calling this.
        /// </summary>
        protected virtual void PlaceBuildings()
        {
            Position position = MapShape.Center;
            PlaceBuilding<TheFire>(position, Models.Quadrants.QuadrantId.Center);
        }

        private void StartTutorial()
        {
            _tutorialsService.Start(TutorialId.EarlyGameBasics);
        }
    }
}
