/*
 * Derives a monument's tile sets from its district positions: the outline, the area filled inside
 * that outline, and that area expanded by a given radius. Each set is stored as a hash set and
 * built from the one before it. The time taken is logged together with the set sizes.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;

namespace RALVALOR.Core.Models.Monument {
    public class MonumentPositions : IMonumentPositions{
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(MonumentPositions));

        public Position Center { get; }
        public ISet<Position> OutlinePositions { get; }
        public ISet<Position> ExtendedPositions { get; }
        public ISet<Position> AllPositions { get; }

        /// <summary>
        /// Runs the whole calculation once; the sets are not reassigned after construction.
        /// </summary>
        public MonumentPositions(Position center, IEnumerable<Position> districtPositions, int extendedRadius) {
            var stopwatch = Stopwatch.StartNew();
            Center = center;
            OutlinePositions = districtPositions.CreateOutline().ToHashSet();
            AllPositions = OutlinePositions.FindFilledAreaFromOutline(true).ToHashSet();
            ExtendedPositions = AllPositions.Expand(extendedRadius).ToHashSet();
            stopwatch.Stop();
            Logger.LogDebug($"Finished calculating monument positions in {stopwatch.ElapsedMilliseconds}ms. " +
                             $"All positions: {AllPositions.Count}, extended positions: {ExtendedPositions.Count}, " +
                             $"outline positions: {OutlinePositions.Count}");
        }
    }
}
