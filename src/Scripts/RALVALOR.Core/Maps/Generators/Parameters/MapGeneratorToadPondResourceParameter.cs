/*
 * Resource placement parameter whose tile type is fixed to toad pond.
 */
using System;
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Maps.Generators.Parameters
{
	[Serializable]
	public class MapGeneratorToadPondResourceParameter : MapGeneratorResourceParameter
	{
		public override TileType Type => TileType.ToadPond;
	}
}
