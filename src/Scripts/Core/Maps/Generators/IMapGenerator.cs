/*
 * Builds a map into per-position dictionaries: tile type, style, an int resource value, antelope
 * herd size and height. GenerateAsync returns an IEnumerator to step through, and HasFailed and
 * FailureReason describe a failure.
 */
using System.Collections;
using System.Collections.Generic;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Tiles;

namespace RALVALOR.Core.Maps.Generators
{
    public interface IMapGenerator
    {
        IDictionary<Position, TileType> Types { get; }
        IDictionary<Position, TileStyle> Styles { get; }
        IDictionary<Position, int> Resources { get; }
        IDictionary<Position, HerdSize> AntelopeHerds { get; }
        IDictionary<Position, float> HeightMap { get; }
        IEnumerator GenerateAsync();
        bool HasFailed { get; }
        string FailureReason { get; }
    }
}
