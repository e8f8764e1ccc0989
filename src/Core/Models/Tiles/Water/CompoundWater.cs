/*
 * Combines several water sources into one, whose level is the lowest of its parts and which raises
 * its own change event whenever any part changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Water;

namespace RALVALOR.Core.Models.Tiles.Water
{
    public class CompoundWater : IWater
    {
        private readonly IReadOnlyList<IWater> _waters;
        public WaterLevel WaterLevel { get; private set; }
        public event WaterLevelChangedHandler OnWaterLevelChanged;

        public CompoundWater(IEnumerable<IWater> waters)
        {
            // An empty input makes Min throw InvalidOperationException during the first
            // calculation.
            _waters = waters.ToList();

            CalculateWaterLevel();

            foreach (IWater water in _waters)
            {
                // The combined event fires on every part change, even when the minimum stays the
                // same, so old and new may be equal.
                water.OnWaterLevelChanged += _ =>
                {
                    var oldWaterLevel = WaterLevel;
                    CalculateWaterLevel();
                    OnWaterLevelChanged?.Invoke(Tuple.Create(oldWaterLevel, WaterLevel));
                };
            }
        }

        private void CalculateWaterLevel()
        {
            // Min compares the enum values, so the part with the lowest level decides the result.
            WaterLevel = _waters.Select(water => water.WaterLevel).Min();
        }
    }
}
