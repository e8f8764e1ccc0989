/*
 * Serializable tuning values for the Perlin-noise map generator, grouped by inspector headers and
 * exposed as read-only properties. The generator uses the noise, forest and plain values to pick
 * thresholds on the sorted terrain noise. It uses the condition and height values to reject maps
 * whose center area does not fit, and the resource settings are split between the center quadrant
 * and the other quadrants.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Maps.Generators.Parameters
{
	[Serializable]
	public class MapGeneratorParameter
	{
		[Header("Noise")]
		[SerializeField] private float noiseResolution = 0.15f;
		/// <summary>
		/// Upper end of a random amount added to every terrain sample; 0 turns the jitter off.
		/// </summary>
		[SerializeField] private float noiseRandomOffsetMax = 0.1f;

		[Header("Conditions")]
		[SerializeField] private int plainRadiusAroundCenter = 4;
		[SerializeField] private int treesWithinTheFireOuterRadiusMin = 5;
		/// <summary>
		/// The forest share inside this radius must stay within
		/// ForestRadiusAroundCenterForestTilesTolerance + 0.05 of ForestPercentage. With 0.3 and
		/// 0.2, that means between 0.05 and 0.55.
		/// </summary>
		[SerializeField] private int forestRadiusAroundCenter = 10;
		[SerializeField] private float forestRadiusAroundCenterForestTilesTolerance = 0.2f;
		[SerializeField] private float forestRadiusAroundCenterTreesTolerance = 0.2f;
		[SerializeField] private float treesInCenterQuadrantTolerance = 0.25f;
		[SerializeField] private float forestTilesInCenterQuadrantTolerance = 0.25f;

		[Header("Forest")]
		[SerializeField] private float forestPercentage = 0.3f;
		/// <summary>
		/// Share of the forest that gets style 1: 0.3 × 0.5 = 0.15 of the map, the top 15 of 100
		/// positions.
		/// </summary>
		[SerializeField] private float forestWithStyle1Percentage = 0.5f;
		[SerializeField] private int forestStyle1NumberOfTreesMin = 1;
		[SerializeField] private int forestStyle1NumberOfTreesMax = 3;
		/// <summary>
		/// No default is set, so style-2 forest tiles get zero trees unless the inspector sets a
		/// range.
		/// </summary>
		[SerializeField] private int forestStyle2NumberOfTreesMin;
		[SerializeField] private int forestStyle2NumberOfTreesMax;

		[Header("Plains")]
		[SerializeField] private float plainWithStyle1Percentage = 0.6f;

		[Header("Height")]
		[SerializeField] private float heightNoiseResolution = 0.15f;
		/// <summary>
		/// Every position within heightNoiseCenterRadius must reach this height-noise value, or the
		/// attempt is marked as failed.
		/// </summary>
		[SerializeField] private float heightNoiseCenterMinHeight = 0.4f;
		[SerializeField] private int heightNoiseCenterRadius = 4;

		[Header("Other Resources")]
		[SerializeField] private MapGeneratorResourcesParameter centerQuadrantResources = new MapGeneratorResourcesParameter();
		[SerializeField] private MapGeneratorResourcesParameter otherQuadrantsResources = new MapGeneratorResourcesParameter();

		public float NoiseResolution => noiseResolution;
		public float NoiseRandomOffsetMax => noiseRandomOffsetMax;
		public int PlainRadiusAroundCenter => plainRadiusAroundCenter;
		public int TreesWithinTheFireOuterRadiusMin => treesWithinTheFireOuterRadiusMin;
		public int ForestRadiusAroundCenter => forestRadiusAroundCenter;
		public float ForestRadiusAroundCenterForestTilesTolerance => forestRadiusAroundCenterForestTilesTolerance;
		public float ForestRadiusAroundCenterTreesTolerance => forestRadiusAroundCenterTreesTolerance;
		public float ForestPercentage => forestPercentage;
		public float ForestWithStyle1Percentage => forestWithStyle1Percentage;
		public int ForestStyle1NumberOfTreesMin => forestStyle1NumberOfTreesMin;
		public int ForestStyle1NumberOfTreesMax => forestStyle1NumberOfTreesMax;
		public int ForestStyle2NumberOfTreesMin => forestStyle2NumberOfTreesMin;
		public int ForestStyle2NumberOfTreesMax => forestStyle2NumberOfTreesMax;
		public float TreesInCenterQuadrantTolerance => treesInCenterQuadrantTolerance;
		public float ForestTilesInCenterQuadrantTolerance => forestTilesInCenterQuadrantTolerance;
		public float PlainWithStyle1Percentage => plainWithStyle1Percentage;
		public float HeightNoiseResolution => heightNoiseResolution;
		public float HeightNoiseCenterMinHeight => heightNoiseCenterMinHeight;
		public int HeightNoiseCenterRadius => heightNoiseCenterRadius;
		public MapGeneratorResourcesParameter CenterQuadrantResources => centerQuadrantResources;
		public MapGeneratorResourcesParameter OtherQuadrantsResources => otherQuadrantsResources;
	}
}
