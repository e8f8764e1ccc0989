/*
 * Places decorative pillars on a monument's grid and announces each placement. Initial placement
 * puts random non-large pillars on outline positions and a large pillar on each district center.
 * Later progress reports add random pillars on free monument positions in proportion to the
 * progress gained. Every placement, including ones restored from a save, goes through AddPillar,
 * which records the pillar, drops its position from the free set and raises OnPillarAdded.
 * MonumentPillarsExtensions exposes that event as a UniRx observable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Monument;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using UniRx;
using UnityEngine;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.Monument.Pillars
{
    public readonly struct MonumentPillar
    {
        public Position Position { get; }
        public MonumentPillarShape Shape { get; }
        public int Orientation { get; }

        public MonumentPillar(Position position, MonumentPillarShape shape, int orientation)
        {
            Position = position;
            Shape = shape;
            Orientation = orientation;
        }
    }

    public static class MonumentPillarsExtensions
    {
        /// <summary>
        /// Each subscription attaches its own handler to OnPillarAdded and disposing it detaches
        /// the handler, so pillars placed before subscribing are not replayed.
        /// </summary>
        public static IObservable<MonumentPillar> OnPillarAddedAsObservable(this IMonumentPillars monumentPillars)
        {
            return Observable.FromEvent<PillarAddedHandler, MonumentPillar>(
                h => (MonumentPillar pillar) => h.Invoke(pillar),
                h => monumentPillars.OnPillarAdded += h,
                h => monumentPillars.OnPillarAdded -= h);
        }
    }

    public class MonumentPillars : IMonumentPillars
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(MonumentPillars));

        private readonly MonumentPillarsBalancing _balancing;
        private readonly Position _orientationPoint;
        private readonly ISet<Position> _districtCenterPositions;

        /// <summary>
        /// Pillars in placement order, restored ones included; All and ToDto expose this list.
        /// </summary>
        private readonly IList<MonumentPillar> _pillars;

        /// <summary>
        /// Progress gained that has not yet paid for a pillar; after OnProgressChanged places
        /// pillars it is left below one pillar's share.
        /// </summary>
        private float _deltaProgress;
        /// <summary>
        /// Total progress from the previous report, used to turn each absolute report into a gain.
        /// </summary>
        private float _lastTotalProgress;

        private readonly ISet<Position> _outlinePositions;
        /// <summary>
        /// Free positions for progress-driven pillars; outline positions are drawn from their own
        /// set and only leave this one if they also appear in it.
        /// </summary>
        private readonly ISet<Position> _availablePositions;

        public IEnumerable<MonumentPillar> All => _pillars;

        /// <summary>
        /// Share of total progress that buys one pillar; with TotalPillars 10 this is 0.1.
        /// </summary>
        private float ProgressIncrementsPerPillar => 1f / _balancing.TotalPillars;

        public event PillarAddedHandler OnPillarAdded;

        /// <summary>
        /// deltaProgress and totalProgress seed the carried remainder and the baseline, so progress
        /// already counted before a save is not counted again.
        /// </summary>
        public MonumentPillars(MonumentPillarsBalancing balancing, IEnumerable<Position> outlinePositions, IEnumerable<Position> monumentPositions,
            Position orientationPoint, ISet<Position> districtCenterPositions, float deltaProgress, float totalProgress)
        {
            _balancing = balancing;
            _orientationPoint = orientationPoint;
            _districtCenterPositions = districtCenterPositions;
            _pillars = new List<MonumentPillar>();
            _lastTotalProgress = totalProgress;
            _deltaProgress = deltaProgress;

            _availablePositions = new HashSet<Position>(monumentPositions);
            _outlinePositions = new HashSet<Position>(outlinePositions);
        }

        public void PlaceInitialPillars()
        {
            Logger.LogDebug($"Placing {_balancing.InitialCount} initial pillars.");

            // Outline pillars come before district pillars, and district pillars are added on top
            // of InitialCount.
            PlaceOutlinePillars();
            PlaceDistrictPillars();
        }

        public void AddFromDto(MonumentPillarDto dto)
        {
            // Uses the same path as new pillars, so the saved position leaves the free set and
            // OnPillarAdded fires.
            AddPillar(Position.Of(dto.Position), dto.Shape, dto.Orientation);
        }

        public void OnProgressChanged(float progress)
        {
            // With TotalPillars 10, a previous total of 0.2 and new progress of 0.45 adds 0.25;
            // two pillars are placed and 0.05 is carried. A drop in progress shrinks the delta and
            // places nothing.
            _deltaProgress += progress - _lastTotalProgress;

            Logger.LogDebug($"Progress set to {progress}. Delta {_deltaProgress}");

            if (_deltaProgress >= ProgressIncrementsPerPillar)
            {
                var pillarsCount = Mathf.FloorToInt(_deltaProgress / ProgressIncrementsPerPillar);
                Logger.LogDebug($"Placing {pillarsCount} pillars.");
                _deltaProgress %= ProgressIncrementsPerPillar;

                var positions = _availablePositions.TakeRandom(pillarsCount);

                foreach (var position in positions)
                {
                    // PillarLarge is left out because it is reserved for district centers.
                    var pillarType = Enums.GetValues<MonumentPillarShape>().Where(pillarsType => pillarsType != MonumentPillarShape.PillarLarge)
                        .TakeRandomOne();
                    var orientation = GetOrientationForPosition(position);

                    AddPillar(position, pillarType, orientation);
                }
            }

            // Updated even when nothing is placed, so the next report measures only new gain.
            _lastTotalProgress = progress;
        }

        public MonumentPillarsDto ToDto()
        {
            // The previous total progress is not saved; on load it comes from the constructor
            // argument.
            return new MonumentPillarsDto(
                _deltaProgress,
                _pillars.Select(pillar => new MonumentPillarDto(pillar.Position.ToDto(), pillar.Shape, pillar.Orientation)).ToList()
            );
        }

        private void AddPillar(Position position, MonumentPillarShape shape, int orientation)
        {
            var pillar = new MonumentPillar(position, shape, orientation);

            _pillars.Add(pillar);

            if (_availablePositions.Contains(position))
            {
                _availablePositions.Remove(position);
            }

            Logger.LogInfo($"Placed pillar of variation {shape} at {position}");

            // Raised after the pillar is recorded and its position removed, so handlers already
            // see it in All.
            OnPillarAdded?.Invoke(pillar);
        }

        private void PlaceOutlinePillars()
        {
            // Never asks for more outline positions than exist.
            var count = Mathf.Min(_balancing.InitialCount, _outlinePositions.Count);

            var positions = _outlinePositions.TakeRandom(count);

            foreach (var position in positions)
            {
                var pillarType = Enums.GetValues<MonumentPillarShape>().Where(pillarsType => pillarsType != MonumentPillarShape.PillarLarge)
                    .TakeRandomOne();
                var orientation = GetOrientationForPosition(position);

                AddPillar(position, pillarType, orientation);
            }
        }

        private void PlaceDistrictPillars()
        {
            foreach (var position in _districtCenterPositions)
            {
                var orientation = GetOrientationForPosition(position);

                AddPillar(position, MonumentPillarShape.PillarLarge, orientation);
            }
        }

        private int GetOrientationForPosition(Position position)
        {
            // Gives -1, 0 or 1 by the side of the orientation point's Q the position lies on; Q 5
            // against 3 gives 1, equal Q gives 0.
            return (int) System.Math.Sign(position.Q - _orientationPoint.Q);
        }
    }
}
