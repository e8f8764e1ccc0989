/*
 * Wraps another map generator and reruns its GenerateAsync until an attempt finishes without a
 * failure. Each wrapped step yields null so a caller can spread generation over frames. Results
 * are read straight from the wrapped generator, and running out of tries throws
 * MapGenerationFailedException.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;

namespace RALVALOR.Core.Maps.Generators
{
	public class RetryingMapGenerator : IMapGenerator
	{
		private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(RetryingMapGenerator));

		private readonly IMapGenerator _mapGenerator;
		private readonly bool _isDebug;

		public RetryingMapGenerator(IMapGenerator mapGenerator, bool isDebug)
		{
			_mapGenerator = mapGenerator;
			_isDebug = isDebug;
		}

		public IDictionary<Position, TileType> Types => _mapGenerator.Types;

		public IDictionary<Position, TileStyle> Styles => _mapGenerator.Styles;

		public IDictionary<Position, int> Resources => _mapGenerator.Resources;

		public IDictionary<Position, HerdSize> AntelopeHerds => _mapGenerator.AntelopeHerds;

		public IDictionary<Position, float> HeightMap => _mapGenerator.HeightMap;

		public int Tries { get; private set; }

		/// <summary>
		/// Debug builds stop after 10000 tries. Otherwise the limit is int.MaxValue, which in
		/// practice means retrying until success.
		/// </summary>
		public int MaxTries
		{
			get
			{
				if (!_isDebug)
				{
					return int.MaxValue;
				}

				return 10000;
			}
		}

		public IEnumerator GenerateAsync()
		{
			var time = Stopwatch.StartNew();
			Tries = 1;
			while (Tries <= MaxTries)
			{
				var generateEnumerator = _mapGenerator.GenerateAsync();
				while (generateEnumerator.MoveNext())
				{
					yield return null;
				}

				// The failure is only checked after the wrapped enumerator has fully finished,
				// because the reason is set during generation.
				if (_mapGenerator.HasFailed)
				{
					if (_isDebug)
					{
						Logger.LogDebug($"Map generation try #{Tries} failed: {_mapGenerator.FailureReason}");
					}

					// Yields once more between attempts, even when debug logging is off.
					yield return null;
				}
				else
				{
					time.Stop();
					Logger.LogDebug($"Map generation done after {Tries} tries in {time.ElapsedMilliseconds}ms ({(float) time.ElapsedMilliseconds / Tries:0.0}ms / try)");
					yield break;
				}
				Tries++;
			}

			time.Stop();
			throw new MapGenerationFailedException($"Map generation finally failed after {MaxTries} tries in {time.ElapsedMilliseconds}ms ({(float) time.ElapsedMilliseconds / Tries:0.0}ms / try)");
		}

		public void Generate()
		{
			// Runs the same retry loop synchronously by consuming the whole enumerator.
			EnumeratorExtensions.IterateAll(GenerateAsync());
		}

		/// <summary>
		/// Always false, because exhausting the tries throws instead of reporting a failure here.
		/// </summary>
		public bool HasFailed => false;

		public string FailureReason => string.Empty;
	}
}
