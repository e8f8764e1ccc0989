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

		[Header("Medicine")]
		[SerializeField] private List<MapGeneratorMushroomSwampResourceParameter> mushroomSwamps = new List<MapGeneratorMushroomSwampResourceParameter>();
		[SerializeField] private List<MapGeneratorPoppyFieldResourceParameter> poppyFields = new List<MapGeneratorPoppyFieldResourceParameter>();

		[Header("Animals")]
		[SerializeField] private List<MapGeneratorHerdParameter> antelopeHerds = new List<MapGeneratorHerdParameter>();

		public IEnumerable<IMapGeneratorResourceParameter> Materials => copperOres;
		public IEnumerable<IMapGeneratorResourceParameter> Medicine => mushroomSwamps.Concat<IMapGeneratorResourceParameter>(poppyFields);
		public IEnumerable<IMapGeneratorResourceParameter> All => Materials.Concat(Medicine);
		public IEnumerable<IMapGeneratorHerdParameter> AntelopeHerds => antelopeHerds;

		public void RemoveAll(TileType tileType)
		{
			copperOres.RemoveAll(parameter => parameter.Type == tileType);
			mushroomSwamps.RemoveAll(parameter => parameter.Type == tileType);
			poppyFields.RemoveAll(parameter => parameter.Type == tileType);
		}
	}
}
