/*
 * Turns serialized light offsets for forest and ruin tiles into modified values through
 * per-property modification objects.
 */
using System;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Tiles;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Tiles
{
  [Serializable]
  public class TileModifiers
  {
    [SerializeField]
    private int forestTileLightOffset;

    [SerializeField]
    private int ruinTileLightOffset;

    [Additive(ModificationEffectTrend.PositiveIsGood)]
    public int ForestTileLightOffset => ForestTileLightOffsetModifications.Calculate(forestTileLightOffset);

    [Additive(ModificationEffectTrend.PositiveIsGood)]
    public int RuinTileLightOffset => RuinTileLightOffsetModifications.Calculate(ruinTileLightOffset);

    /// <summary>
    /// Only forest and ruin tiles have an offset, and every other tile type gets 0.
    /// </summary>
    public int GetLightFor(TileType tileType) =>
      tileType switch
      {
        TileType.Forest => ForestTileLightOffset,
        TileType.Ruin => RuinTileLightOffset,
        _ => 0
      };

    /// <summary>
    /// Pairs with GetLightFor. Every tile type other than forest and ruin returns null, so callers
    /// must check for null before using the result.
    /// </summary>
    public Modifications.ISinglePropertyIntModifications GetLightModificationFor(TileType tileType) =>
      tileType switch
      {
        TileType.Forest => ForestTileLightOffsetModifications,
        TileType.Ruin => RuinTileLightOffsetModifications,
        _ => null
      };

    /// <summary>
    /// The modification objects are created once per instance, each tagged with its category id and
    /// the name of the property it modifies. The lambda reads the property back from a given
    /// TileModifiers.
    /// </summary>
    public Modifications.ISinglePropertyIntModifications ForestTileLightOffsetModifications { get; } = new Modifications.SinglePropertyIntModifications<TileModifiers>(
      Modifications.Modifiers.ModifierCategoryId.ForestTileLightLevel,
      nameof(TileModifiers.ForestTileLightOffset),
      m => m.ForestTileLightOffset);

    public Modifications.ISinglePropertyIntModifications RuinTileLightOffsetModifications { get; } = new Modifications.SinglePropertyIntModifications<TileModifiers>(
      Modifications.Modifiers.ModifierCategoryId.RuinTileLightLevel,
      nameof(TileModifiers.RuinTileLightOffset),
      m => m.RuinTileLightOffset);
  }
}
