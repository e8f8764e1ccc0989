/*
 * Abstract serialized base for resource placement settings. Subclasses only supply the tile type,
 * and the cluster size, count range and distance-from-center bounds are shared. The distance
 * values drive the default check in IDistanceFromCenterParameter, where -1 leaves a bound open and
 * the flag enables the whole check.
 */
using System;
using RALVALOR.Core.Models.Tiles;
using UnityEngine;

namespace RALVALOR.Core.Maps.Generators.Parameters
{
	[Serializable]
	public abstract class MapGeneratorResourceParameter : IMapGeneratorResourceParameter, IDistanceFromCenterParameter
	{
		[SerializeField] private int clusterSize = 5;
		[SerializeField] private int numberOfResourcesMin = 1;
		[SerializeField] private int numberOfResourcesMax = 5;
		[SerializeField] private bool distanceFromCenterCondition = false;
		[SerializeField] private int minDistance = -1;
		[SerializeField] private int maxDistance = -1;
		
		/// <summary>
		/// Each concrete subclass fixes which tile type its settings place.
		/// </summary>
		public abstract TileType Type { get; }
		public int ClusterSize => clusterSize;
		public int NumberOfResourcesMin => numberOfResourcesMin;
		public int NumberOfResourcesMax => numberOfResourcesMax;
		public bool DistanceFromCenterCondition => distanceFromCenterCondition;
		public int MinDistance => minDistance;
		public int MaxDistance => maxDistance;
	}
}
