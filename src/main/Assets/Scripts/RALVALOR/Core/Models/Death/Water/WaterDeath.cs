/*
 * Decides whether an agent connected to water dies, and where its tentacle appears.
 * PreconditionFulfilled only passes on ticks at the check interval and only while water clusters
 * exist. ShouldKill then requires a connection to water of a spawn level before it evaluates a
 * probability for the agent's own tile level. GetTentaclePosition picks a spawn-level water tile
 * in the agent's cluster.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Balancings.Death.Water;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Models.Death.Water
{
	public class WaterDeath : IDeath
	{
		private readonly ITileService                _tileService;
		private readonly IWaterService               _waterService;
		private readonly WaterDeathBalancing         _balancing;
		private readonly WaterDeathModifiers         _modifiers;

		public DeathType Type => DeathType.Water;

		private IEnumerable<WaterLevel> WaterLevelsForTentacleSpawn
		{
			get
			{
				// Either the configured level alone or, with SpawnInHigherWaterLevels, the levels
				// from GetHigherLevelsInclusive; rebuilt on each access.
				return _balancing.SpawnInHigherWaterLevels ? _balancing.WaterLevelForTentacleSpawn.GetHigherLevelsInclusive() : new[] {_balancing.WaterLevelForTentacleSpawn};
			}
		}

		public WaterDeath(
			ITileService           tileService,
			IWaterService          waterService,
			WaterDeathBalancing    balancing,
			WaterDeathModifiers    modifiers
		)
		{
			_tileService                  = tileService;
			_waterService                 = waterService;
			_balancing                    = balancing;
			_modifiers                    = modifiers;
		}

		public bool ShouldKill(Agent agent)
		{
			var waterLevelAccessible = WaterLevelsForTentacleSpawn.Any(waterLevel => _waterService.IsPositionConnectedToWaterOfLevel(agent.CurrentPosition, waterLevel));
			
			if (!waterLevelAccessible)
			{
				return false;
			}

			var waterLevel = _tileService.Get(agent.CurrentPosition).TileWater.WaterLevel;
			
			return GetWaterProbability(waterLevel).Evaluate();
		}
		
		public float GetWaterProbability(WaterLevel waterLevel)
		{
			// The balancing probability scaled by the modifier; for example, 0.2 with a multiplier
			// of 1.5 gives 0.3.
			return _balancing.GetProbability(waterLevel) * _modifiers.ProbabilityMultiplier;
		}

		public int CheckIntervalInTicks => _balancing.CheckIntervalInTicks;

		public Position GetTentaclePosition(Agent agent)
		{
			var cluster = _waterService.ClusterAt(agent.CurrentPosition);

			var positionsWithWater = cluster.Positions
			                      .Where(position => WaterLevelsForTentacleSpawn.Contains(_tileService.Get(position).TileWater.WaterLevel))
			                      .ToList();

			// Searches from DesiredSpawnRange down to 1 (for example 3, then 2, then 1) and
			// returns a random qualifying tile from the first non-empty distance; distance 0 is
			// never tried.
			for (var range = _balancing.DesiredSpawnRange; range > 0; range--)
			{
				var validPositions = agent.CurrentPosition.AtDistance(range)
				                     .Intersect(positionsWithWater)
				                     .ToList();

				if (validPositions.Count > 0)
				{
					return validPositions.TakeRandomOne();
				}
			}

			// Falls back to any qualifying tile in the cluster when no distance matched or
			// DesiredSpawnRange is not positive.
			return positionsWithWater.TakeRandomOne();
		}

		public bool PreconditionFulfilled(Tick tick)
		{
			return tick.IsNthRound(_balancing.CheckIntervalInTicks) && _waterService.WaterClusters.Count > 0;
		}
	}
}
