/*
 * Holds per-terrain movement costs and water movement costs. GetFor picks the cost set matching
 * the runtime type of a tile. The nested cost class supplies tick counts through IMovementCosts,
 * and each terrain has its own serialized instance.
 */
using System;
using RALVALOR.Core.Balancings.Movement;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Pathfinding;
using UnityEngine;

namespace RALVALOR.Core.Balancings
{
  [Serializable]
  public class MovementBalancing
  {
    /// <summary>
    /// One instance per terrain, serialized inline, that exposes its tick values through
    /// IMovementCosts.
    /// </summary>
    [Serializable]
    public class TileMovementBalancing : IMovementCosts
    {
      public int MoveAwayFromTicks => moveAwayFromTicks;

      public int ExploreTicks => exploreTicks;

      /// <summary>
      /// No initializer, so it starts at 0 unless set in the serialized data.
      /// </summary>
      [SerializeField]
      private int moveAwayFromTicks;

      [SerializeField]
      private int exploreTicks = 4;
    }

    /// <summary>
    /// The arms test the tile's runtime type from top to bottom. A type with no arm reaches the
    /// discard and throws an ArgumentException naming that type. A null tile matches no type
    /// pattern, so it also reaches the discard, where tile.GetType() throws a
    /// NullReferenceException instead.
    /// </summary>
    public TileMovementBalancing GetFor(ITile tile) =>
      tile switch
      {
        ForestTile => forest,
        PlainTile => plain,
        MushroomSwampTile => mushroomSwamp,
        PoppyFieldTile => poppyField,
        ToadPondTile => toadPond,
        RockTile => rock,
        MountainTile => mountain,
        CopperOreTile => copperOre,
        RuinTile => ruin,
        _ => throw new ArgumentException($"Invalid type {tile.GetType().Name}", nameof(tile))
      };

    /// <summary>
    /// Water is not handled by GetFor. Callers reach water costs only through this property.
    /// </summary>
    public WaterMovementCosts Water => water;

    [SerializeField]
    private TileMovementBalancing forest = new TileMovementBalancing();

    [SerializeField]
    private TileMovementBalancing plain = new TileMovementBalancing();

    [SerializeField]
    private TileMovementBalancing mushroomSwamp = new TileMovementBalancing();

    [SerializeField]
    private TileMovementBalancing poppyField = new TileMovementBalancing();

    [SerializeField]
    private TileMovementBalancing toadPond = new TileMovementBalancing();

    [SerializeField]
    private TileMovementBalancing rock = new TileMovementBalancing();

    [SerializeField]
    private TileMovementBalancing mountain = new TileMovementBalancing();

    [SerializeField]
    private TileMovementBalancing copperOre = new TileMovementBalancing();

    [SerializeField]
    private TileMovementBalancing ruin = new TileMovementBalancing();

    [SerializeField]
    private WaterMovementCosts water = new WaterMovementCosts();
  }
}
