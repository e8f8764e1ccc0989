/*
 * Water death tuning: the water level tentacles spawn at and whether higher levels also qualify, a
 * desired spawn range, a check interval in ticks, and one probability per water level, looked up
 * by GetProbability.
 */
using System;
using NaughtyAttributes;
using RALVALOR.Core.Models.Water;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Death.Water
{
	[Serializable]
	public class WaterDeathBalancing
	{
		[Header("Tentacle Spawning")]
		[SerializeField]
		private WaterLevel waterLevelForTentacleSpawn = WaterLevel.High;
		[Tooltip("When enabled, tentacles will spawn in all water levels that are higher than the one set.")]
		[SerializeField]
		private bool spawnInHigherWaterLevels = true;
		
		[InfoBox("Tentacles will always try to spawn in a tile with the water level set, " +
				 "but if there are no tiles at that range, it will move closer to the agent and try again.")]
		[SerializeField]
		private int desiredSpawnRange = 8;
		
		/// <summary>
		/// Defaults to 20 ticks between checks.
		/// </summary>
		[SerializeField]
		private int checkIntervalInTicks = 20;

		[Header("Probabilities")]
		[SerializeField]
		private float lowWaterLevelProbability = 0.1f;
		[SerializeField]
		private float mediumWaterLevelProbability = 0.2f;
		[SerializeField]
		private float highWaterLevelProbability = 0.3f;

		public WaterLevel WaterLevelForTentacleSpawn => waterLevelForTentacleSpawn;
		public bool SpawnInHigherWaterLevels => spawnInHigherWaterLevels;
		public int DesiredSpawnRange => desiredSpawnRange;
		public int CheckIntervalInTicks => checkIntervalInTicks;

		/// <summary>
		/// Returns the probability set for Low, Medium or High; with the defaults, Medium gives
		/// 0.2. Any other WaterLevel value, including one cast from an integer, throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public float GetProbability(WaterLevel waterLevel)
		{
			switch (waterLevel)
			{
				case WaterLevel.Low:
					return lowWaterLevelProbability;
				case WaterLevel.Medium:
					return mediumWaterLevelProbability;
				case WaterLevel.High:
					return highWaterLevelProbability;
                default:
                    throw new ArgumentOutOfRangeException(nameof(waterLevel), waterLevel, null);
			}
		}
	}
}
