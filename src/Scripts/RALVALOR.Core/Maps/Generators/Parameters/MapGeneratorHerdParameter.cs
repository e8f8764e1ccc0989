/*
 * Inspector-editable settings for herds, read through the herd and distance interfaces. The
 * distance fields feed the default check in IDistanceFromCenterParameter, so herds can be limited
 * to a ring around the map center.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Maps.Generators.Parameters
{
	[Serializable]
	public class MapGeneratorHerdParameter : IMapGeneratorHerdParameter, IDistanceFromCenterParameter
	{
		[SerializeField] private int capacity = 10;
		[SerializeField] private int numberOfAnimalsMin = 5;
		[SerializeField] private int numberOfAnimalsMax = 15;
		[SerializeField] private int radius = 3;
		/// <summary>
		/// Off by default, so the min and max distances below are ignored until this is enabled.
		/// </summary>
		[SerializeField] private bool distanceFromCenterCondition = false;
		/// <summary>
		/// -1 means no lower bound. With minDistance 3 and maxDistance -1, a distance of 5 passes
		/// and 2 fails.
		/// </summary>
		[SerializeField] private int minDistance = -1;
		[SerializeField] private int maxDistance = -1;
		
		public int Capacity => capacity;
		public int NumberOfAnimalsMin => numberOfAnimalsMin;
		public int NumberOfAnimalsMax => numberOfAnimalsMax;
		public int Radius => radius;
		public bool DistanceFromCenterCondition => distanceFromCenterCondition;
		public int MinDistance => minDistance;
		public int MaxDistance => maxDistance;
	}
}
