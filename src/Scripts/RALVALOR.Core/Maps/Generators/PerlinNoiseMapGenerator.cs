/*
 * Builds a map from two noise fields sampled per position. A terrain field, sorted once per
 * attempt, sets the quantile thresholds that turn positions into forest (two styles) and plain
 * (two styles). A height field sets each tile's height level. Before each attempt, fresh offsets
 * are rolled and the center area is checked against the previous attempt's thresholds, and a
 * failure reason is set when it does not fit. Mountains are placed on request by one of two
 * algorithms, and both use a third noise field whose offsets stay fixed for the generator's
 * lifetime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Maps.Generators.Noise;
using RALVALOR.Core.Maps.Generators.Parameters;
using RALVALOR.Core.Maps.Shapes;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;
using Logger = RALVALOR.Core.Util.Logging.Logger;
using Random = RALVALOR.Core.Util.Randomness.Random;

namespace RALVALOR.Core.Maps.Generators
{
	public class PerlinNoiseMapGenerator : MapGeneratorBase
	{
		private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(PerlinNoiseMapGenerator));

		/// <summary>
		/// Random noise offsets are drawn from 0 up to this value, which moves each attempt to a
		/// distant area of the noise plane.
		/// </summary>
		private const float NoiseRandomShift = 100000f;
		private const float MountainNoiseRandomOffset = 0.1f;
		private const float MountainNoiseResolution = 0.6f;
		/// <summary>
		/// Mountain tiles need elevation below this value. Pathfinding also needs targets above
		/// 0.5, so targets fall in a narrow band.
		/// </summary>
		private const float MountainNoiseThreshold = 0.6f;

		private readonly float _mountainRandomOffsetX;
		private readonly float _mountainRandomOffsetY;

		private readonly PlaceMountainAlgorithm _placeMountainAlgorithm;
		private readonly INoiseFunc _noiseFunc;

		/// <summary>
		/// Terrain noise per position from the latest CalculateNoise pass, read by PlaceForests and
		/// PlacePlains.
		/// </summary>
		private readonly IDictionary<Position, float> _noise = new Dictionary<Position, float>();
		/// <summary>
		/// Null until the first CalculateNoise pass, then reused and re-sorted ascending on every
		/// attempt. The forest thresholds are indexed into it.
		/// </summary>
		private float[] _noisesSorted;

		private float _noiseRandomOffsetX;
		private float _noiseRandomOffsetY;
		private float _heightNoiseRandomOffsetX;
		private float _heightNoiseRandomOffsetY;

		public PerlinNoiseMapGenerator(
			IMapShapeService mapShapeService,
			MapGeneratorParameter parameter,
			PlaceMountainAlgorithm placeMountainAlgorithm,
			INoiseFunc noiseFunc,
			Balancing balancing
		) : base(mapShapeService, parameter, balancing)
		{
			_placeMountainAlgorithm = placeMountainAlgorithm;
			_noiseFunc = noiseFunc;

			// Mountain offsets are rolled once here, not in InitializeNoise, so every attempt with
			// this instance samples the same mountain field.
			_mountainRandomOffsetX = Random.Range(0f, NoiseRandomShift);
			_mountainRandomOffsetY = Random.Range(0f, NoiseRandomShift);
		}

		protected override void OnBeforeGenerate()
		{
			InitializeNoise();
			// The check runs before CalculateNoise, so its thresholds come from the previous
			// attempt's sorted noise. On the very first attempt the array is null and the check is
			// skipped.
			CheckNoiseCondition();

			// The terrain noise is only recomputed when the check left no failure reason.
			DoIfNotFailed(CalculateNoise);
		}

		protected override string GetExtraStats()
		{
			return $"Perlin Noise Offset: x={_noiseRandomOffsetX} y={_noiseRandomOffsetY}";
		}

		protected override void CalculateHeights()
		{
			foreach (var position in MapShape.Positions)
			{
				SetHeightLevel(position, CalculateHeightNoise(position));
			}
		}

		protected override void PlaceForests()
		{
			var forestThresholdStyle1 = CalculateForestStyle1Threshold();
			var forestThresholdStyle2 = CalculateForestStyle2Threshold();
			foreach (var position in MapShape.Positions)
			{
				var terrainNoise = _noise[position];
				// Positions below the style-2 threshold are left for PlacePlains.
				if (!(terrainNoise >= forestThresholdStyle2)) continue;
				
				TileStyle style;
				int numberOfTrees;
				// The style-1 threshold sits at a higher index in the sorted noise, so style-1
				// tiles are the densest part of the forest.
				if (terrainNoise >= forestThresholdStyle1)
				{
					numberOfTrees = Random.Range(Parameter.ForestStyle1NumberOfTreesMin, Parameter.ForestStyle1NumberOfTreesMax + 1);
					style = TileStyle.Style1;
				}
				else
				{
					numberOfTrees = Random.Range(Parameter.ForestStyle2NumberOfTreesMin, Parameter.ForestStyle2NumberOfTreesMax + 1);
					style = TileStyle.Style2;
				}
				PlaceTile(TileType.Forest, style, numberOfTrees, position);
			}
		}

		protected override void PlacePlains()
		{
			// Collects the noise of positions that no earlier step has typed, so the plain split
			// is taken among plains only.
			var list = new List<float>();
			foreach (var position in MapShape.Positions)
			{
				if (!Types.ContainsKey(position))
				{
					list.Add(_noise[position]);
				}
			}

			// Finds the cut value for plain styles. With 40 free positions and 0.6, it skips
			// floor(40 × 0.4) = 16 values and takes the 17th smallest. First needs at least one
			// remaining value, so an empty list or a percentage of 0 throws.
			var order = list.OrderBy(i => i).Skip(Mathf.FloorToInt(list.Count * (1f - Parameter.PlainWithStyle1Percentage))).First();

			foreach (var position in MapShape.Positions)
			{
				if (!Types.ContainsKey(position))
				{
					// Noise strictly above the cut gives numeric style 1, and the rest, including
					// the cut value, gives style 2.
					var plainStyle = (TileStyle) (_noise[position] > order ? 1 : 2);
					PlaceTile(TileType.Plain, plainStyle, 0, position);
				}
			}
		}

		private void InitializeNoise()
		{
			_noiseRandomOffsetX = Random.Range(0f, NoiseRandomShift);
			_noiseRandomOffsetY = Random.Range(0f, NoiseRandomShift);
			_heightNoiseRandomOffsetX = Random.Range(0f, NoiseRandomShift);
			_heightNoiseRandomOffsetY = Random.Range(0f, NoiseRandomShift);
		}

		private void CheckNoiseCondition()
		{
			// There is no sorted noise yet on the first attempt, so the thresholds cannot be
			// derived.
			if (_noisesSorted == null) return;

			var threshold1 = CalculateForestStyle1Threshold();
			var threshold2 = CalculateForestStyle2Threshold();

			foreach (var position in MapShape.Center.WithinDistance(Parameter.PlainRadiusAroundCenter))
			{
				// The 5% margin allows for the random jitter added to each fresh sample.
				if (CalculateTerrainNoise(position) > threshold2 * 1.05f)
				{
					FailureReason = "Probably not enough plains around center";
					return;
				}
			}
			
			var numberOfForestTilesStyle2 = 0;
			var numberOfForestTilesStyle1 = 0;
			foreach (var position in MapShape.Center.WithinDistance(Parameter.ForestRadiusAroundCenter))
			{
				var noise = CalculateTerrainNoise(position);
				if (noise >= threshold2)
				{
					numberOfForestTilesStyle2++;
					if (noise > threshold1) numberOfForestTilesStyle1++;
				}
			}

			// The counts are turned into shares of all positions within the radius, so large and
			// small radii compare alike.
			var numberOfTiles = MapShape.Center.WithinDistance(Parameter.ForestRadiusAroundCenter).Count();
			if (Mathf.Abs((float) numberOfForestTilesStyle2 / numberOfTiles - Parameter.ForestPercentage) >
			    Parameter.ForestRadiusAroundCenterForestTilesTolerance + 0.05f)
			{
				FailureReason = $"Probably not enough forest around center";
				return;
			}

			// Style-1 forest is compared against ForestPercentage × ForestWithStyle1Percentage,
			// for example 0.15, with the same tolerance.
			if (Mathf.Abs((float) numberOfForestTilesStyle1 / numberOfTiles - Parameter.ForestPercentage * Parameter.ForestWithStyle1Percentage) >
			    Parameter.ForestRadiusAroundCenterForestTilesTolerance + 0.05f)
			{
				FailureReason = $"Probably not enough forest with {TileStyle.Style1} around center";
			}

			foreach (var position in MapShape.Center.WithinDistance(Parameter.HeightNoiseCenterRadius))
			{
				if (CalculateHeightNoise(position) < Parameter.HeightNoiseCenterMinHeight)
				{
					FailureReason = $"Probably not enough height around center";
					return;
				}
			}
		}

		private void CalculateNoise()
		{
			if (_noisesSorted == null)
			{
				// The array is sized from the shape's position count on first use and is never
				// resized afterwards.
				_noisesSorted = new float[MapShape.Positions.Count];
			}

			var i = 0;
			foreach (var position in MapShape.Positions)
			{
				var noise = CalculateTerrainNoise(position);
				_noise[position] = noise;
				// The array is filled in position iteration order, then sorted ascending so that
				// an index means a quantile.
				_noisesSorted[i] = noise;
				i++;
			}

			Array.Sort(_noisesSorted);
		}

		private float CalculateForestStyle2Threshold()
		{
			// Index floor(Count × (1 − ForestPercentage)). Values from this index upward, about
			// ForestPercentage of the map, are forest.
			return _noisesSorted![Mathf.FloorToInt(MapShape.Count * (1f - Parameter.ForestPercentage))];
		}

		private float CalculateForestStyle1Threshold()
		{
			// Same quantile as above but with the style-1 share. For example, 100 × (1 − 0.15)
			// gives index 85.
			return _noisesSorted![Mathf.FloorToInt(MapShape.Count * (1f - Parameter.ForestPercentage * Parameter.ForestWithStyle1Percentage))];
		}

		private float CalculateTerrainNoise(Position position)
		{
			var randomOffset = 0f;
			// Each call draws its own jitter, so sampling one position twice can give different
			// values.
			if (Parameter.NoiseRandomOffsetMax > 0f)
			{
				randomOffset = Random.Range(0f, Parameter.NoiseRandomOffsetMax);
			}

			return CalculateNoise(position, randomOffset, Parameter.NoiseResolution, _heightNoiseRandomOffsetX, _heightNoiseRandomOffsetY);
		}

		private float CalculateHeightNoise(Position position)
		{
			return CalculateNoise(position, 0f, Parameter.HeightNoiseResolution, _noiseRandomOffsetX, _noiseRandomOffsetY);
		}

		private float CalculateNoise(Position position, float offset, float noiseResolution, float offsetX, float offsetY)
		{
			var value = position.ToVector2();
			return _noiseFunc.Calculate(value.x, value.y, offsetX, offsetY, noiseResolution) + offset;
		}

		/// <summary>
		/// Throws ArgumentOutOfRangeException for any algorithm value other than the two handled.
		/// </summary>
		public override void PlaceMountain(int length, Func<IShape, IList<Position>, bool> conditions = null)
		{
			switch (_placeMountainAlgorithm)
			{
				case PlaceMountainAlgorithm.PerlinNoisePathfinding:
					PlaceMountainWithPerlinNoiseAndPathFinding(length, conditions);
					return;
				case PlaceMountainAlgorithm.RandomNeighbour:
					PlaceMountainWithRandomNeighbouring(length, conditions);
					return;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
		
		/// <summary>
		/// If no start is accepted before the retry limit, only a warning is logged and no mountain
		/// tiles are placed.
		/// </summary>
		private void PlaceMountainWithPerlinNoiseAndPathFinding(int length, Func<IShape, IList<Position>, bool> conditions = null)
		{
			var positions = new List<Position>();
			if (conditions == null)
			{
				conditions = (shape, positionList) => true;
			}

			var tries = 0;
			while (true)
			{
				tries++;
				// The counter is incremented before this test, so at most 24 starts are tried.
				if (tries >= 25)
				{
					Logger.LogWarning($"Can not place {TileType.Mountain} with {nameof(length)} {length} after {tries} attempts");
					return;
				}
				var position = MapShape.Positions.TakeRandomOne();
				positions.Clear();
				positions.Add(position);
				if (CanBePlacedAt(MapShape, positions, conditions))
				{
					var elevation = ElevationForMountain(position);
					// The start must itself lie in low mountain-noise terrain, or the search moves
					// on to a new random start.
					if (elevation >= MountainNoiseThreshold) continue;

					// Picks a random target at exactly twice the length, inside the 0.5 to 0.6
					// band, so the path is long enough to supply length − 1 steps.
					var secondPosition = position.AtDistance(length * 2)
						.Where(p =>
						{
							var calculateElevation = ElevationForMountain(p);
							return calculateElevation < MountainNoiseThreshold && calculateElevation > 0.5f;
						})
						.TakeRandomOne();

					if (secondPosition == null) continue;

					// A* runs only through positions inside the shape that no earlier step has
					// typed and that lie below the mountain threshold, with each step costing 1.
					var movements = AStarPathfinder.Of(position, new[] { secondPosition },
							p => p.NeighbouringPositions
								.Where(n =>
									MapShape.Contains(n) &&
									!Types.ContainsKey(n) &&
									ElevationForMountain(n) < MountainNoiseThreshold
								)
								.Select(n => new Movement(p, n, 1)))
						.Find(false);

					if (movements.Count <= 0) continue;

					// Keeps the first length − 1 path steps. For length 4, the start plus 3 steps
					// toward a target 8 away gives 4 tiles.
					positions.AddRange(movements.Select(m => m.To).Take(length - 1));

					// The whole chain is checked again, because the path tiles were never tested
					// against the conditions.
					if (CanBePlacedAt(MapShape, positions, conditions))
					{
						break;
					}
				}
			}

			positions.ForEach(p => { PlaceTile(TileType.Mountain, TileStyle.Style1, 0, p); });
		}
		
		private void PlaceMountainWithRandomNeighbouring(int length, Func<IShape, IList<Position>, bool> conditions = null)
		{
			var result = new List<Position>();
			if (conditions == null)
			{
				conditions = (shape, positionList) => true;
			}

			var tries = 0;
			while (true)
			{
				tries++;
				// Same scheme as the pathfinding variant, with a limit of 50, so at most 49 starts
				// are tried.
				if (tries >= 50)
				{
					Logger.LogWarning($"Can not place {TileType.Mountain} with {nameof(length)} {length} after {tries} attempts");
					return;
				}

				var position = MapShape.Positions.TakeRandomOne();
				result.Clear();
				result.Add(position);
				if (CanBePlacedAt(MapShape, result, conditions))
				{
					var selectedPosition = position;
					for (var i = 1; i < length; i++)
					{
						var index = i;
						selectedPosition = selectedPosition.NeighbouringPositions
							.Where(p => !result.Contains(p))
							.Where(p => result.Take(index - 1).All(r => r.DistanceTo(p) > 1))
							.Where(p => CanBePlacedAt(MapShape, p, conditions))
							.TakeRandomOne();
						// A dead end abandons this chain, and the outer loop restarts from a new
						// random start.
						if (selectedPosition == null)
						{
							break;
						}

						result.Add(selectedPosition);
					}

					if (result.Count == length)
					{
						break;
					}
				}
			}

			result.ForEach(p => { PlaceTile(TileType.Mountain, TileStyle.Style1, 0, p); });
		}

		private float ElevationForMountain(Position position)
		{
			var value = position.ToVector2();
			// Fresh jitter on every call, so the same position can pass the threshold in one check
			// and fail it in the next.
			var randomOffset = Random.Range(0f, MountainNoiseRandomOffset);
			return _noiseFunc.Calculate(value.x, value.y, _mountainRandomOffsetX, _mountainRandomOffsetY, MountainNoiseResolution) + randomOffset;
		}
	}
}
