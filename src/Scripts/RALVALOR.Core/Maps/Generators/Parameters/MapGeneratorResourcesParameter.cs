/*
 * Holds the per-kind lists of resource placement parameters that a map generator reads. Unity
 * serializes the lists and groups them in the inspector under materials, medicine and animals. The
 * groups are exposed as concatenated sequences. RemoveAll drops the entries of one tile type from
 * the six resource lists and leaves the herd list untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Tiles;
using UnityEngine;

namespace RALVALOR.Core.Maps.Generators.Parameters
{
	[Serializable]
	public class MapGeneratorResourcesParameter
	{
		[Header("Materials")]
		[SerializeField] private List<MapGeneratorCopperOreResourceParameter> copperOres = new List<MapGeneratorCopperOreResourceParameter>();
		[SerializeField] private List<MapGeneratorRockResourceParameter> rocks = new List<MapGeneratorRockResourceParameter>();
		[SerializeField] private List<MapGeneratorRuinResourceParameter> ruins = new List<MapGeneratorRuinResourceParameter>();

		[Header("Medicine")]
		[SerializeField] private List<MapGeneratorMushroomSwampResourceParameter> mushroomSwamps = new List<MapGeneratorMushroomSwampResourceParameter>();
		[SerializeField] private List<MapGeneratorPoppyFieldResourceParameter> poppyFields = new List<MapGeneratorPoppyFieldResourceParameter>();
		[SerializeField] private List<MapGeneratorToadPondResourceParameter> toadPonds = new List<MapGeneratorToadPondResourceParameter>();

		[Header("Animals")]
		[SerializeField] private List<MapGeneratorHerdParameter> antelopeHerds = new List<MapGeneratorHerdParameter>();

		/// <summary>
		/// Concat is lazy, so each enumeration reads the lists as they are now and earlier removals
		/// show up without rebuilding anything.
		/// </summary>
		public IEnumerable<IMapGeneratorResourceParameter> Materials => copperOres.Concat<IMapGeneratorResourceParameter>(rocks).Concat(ruins);
		public IEnumerable<IMapGeneratorResourceParameter> Medicine => mushroomSwamps.Concat<IMapGeneratorResourceParameter>(poppyFields).Concat(toadPonds);
		/// <summary>
		/// All yields the materials first, then the medicine, and contains no herd parameters.
		/// </summary>
		public IEnumerable<IMapGeneratorResourceParameter> All => Materials.Concat(Medicine);
		public IEnumerable<IMapGeneratorHerdParameter> AntelopeHerds => antelopeHerds;

		/// <summary>
		/// This matches on each parameter's Type. For example, RemoveAll(TileType.ToadPond) empties
		/// toadPonds, because that parameter class always reports ToadPond.
		/// </summary>
		public void RemoveAll(TileType tileType)
		{
			copperOres.RemoveAll(parameter => parameter.Type == tileType);
			mushroomSwamps.RemoveAll(parameter => parameter.Type == tileType);
			poppyFields.RemoveAll(parameter => parameter.Type == tileType);
			rocks.RemoveAll(parameter => parameter.Type == tileType);
			ruins.RemoveAll(parameter => parameter.Type == tileType);
			toadPonds.RemoveAll(parameter => parameter.Type == tileType);
		}
	}
}
