/*
 * Holds exploration settings for tiles: how many ticks an explored tile stays visible, default 10.
 * The value is exposed through ITileExplorationBalancing.
 */
using System;
using RALVALOR.Core.Models.Tiles.Exploration;
using UnityEngine;

namespace RALVALOR.Core.Balancings
{
  [Serializable]
  public class TilesBalancing
  {
    [Serializable]
    public class ExploreBalancing : ITileExplorationBalancing
    {
      public int ExploredTileStaysVisibleInTicks => exploredTileStaysVisibleInTicks;

      [SerializeField]
      private int exploredTileStaysVisibleInTicks = 10;
    }

    public ExploreBalancing Explore => explore;

    [SerializeField]
    private ExploreBalancing explore = new ExploreBalancing();
  }
}
