/*
 * Holds the current set of water-blocked positions for lookups. Assigning BlockedPositions
 * replaces the set and raises OnChanged. Clear drops the set without raising the event, and after
 * that BlocksWater returns false for every position until a new set is assigned.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using UnityEngine;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.Tiles.Water
{
    public class WaterBlockingElements : IWaterBlockingElements
    {
        private ISet<Position> _blockedPositions;
        public ISet<Position> BlockedPositions
        {
            set
            {
                _blockedPositions = value;
                OnChanged?.Invoke();
            }
        }

        public event WaterBlockingChangedHandler OnChanged;

        public void Clear()
        {
            _blockedPositions = null;
        }

        public bool BlocksWater(Position position) => _blockedPositions != null && _blockedPositions.Contains(position);
    }
}
