/*
 * Places construction scaffolds in monument districts as each district's progress grows. For each
 * district whose type has constructs, the constructor sets up an empty scaffold list, a set of
 * candidate positions around its center and a subscription to its progress. A progress change may
 * add one scaffold at a random free candidate until the per-district cap is reached. Saved
 * scaffolds re-enter through AddFromDto and count toward the same cap, and every addition raises
 * OnScaffoldAdded.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Monument;
using RALVALOR.Core.Models.Monument.Districts;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Random = RALVALOR.Core.Util.Randomness.Random;

namespace RALVALOR.Core.Models.Monument.Scaffolds
{
    public class MonumentScaffolds : IMonumentScaffolds
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(MonumentScaffolds));

        private readonly MonumentScaffoldsBalancing _balancing;

        /// <summary>
        /// Only districts with constructs get entries in either dictionary.
        /// </summary>
        private readonly IDictionary<MonumentDistrictType, IList<MonumentScaffold>> _scaffolds = new Dictionary<MonumentDistrictType, IList<MonumentScaffold>>();
        private readonly IDictionary<MonumentDistrictType, ISet<Position>> _districtPositions = new Dictionary<MonumentDistrictType, ISet<Position>>();

        public IEnumerable<MonumentScaffold> All => _scaffolds.Values.SelectMany(scaffolds => scaffolds);

        public event ScaffoldAddedHandler OnScaffoldAdded;

        public MonumentScaffolds(MonumentScaffoldsBalancing balancing, IEnumerable<IMonumentDistrict> districts)
        {
            _balancing = balancing;

            districts.ForEach(InitializeDistrict);
        }

        public void AddFromDto(MonumentScaffoldDto dto)
        {
            var scaffold = new MonumentScaffold(Position.Of(dto.Position), dto.Variation, dto.Orientation);

            // The owning district is the first, in dictionary order, whose candidate set contains
            // the saved center.
            var districtType = _districtPositions
                .Where(pair => pair.Value.Contains(scaffold.Center))
                .Select(pair => pair.Key)
                .FirstOrDefault();

            AddScaffold(districtType, scaffold);
        }

        public IEnumerable<MonumentScaffoldDto> GetDtos() => All.Select(scaffold => scaffold.ToDto());

        private void InitializeDistrict(IMonumentDistrict district)
        {
            if (!district.DistrictType.HasConstructs())
            {
                return;
            }

            _scaffolds.Add(district.DistrictType, new List<MonumentScaffold>());
            // Candidates are the positions within Radius of the center, passed through Shrink(1).
            _districtPositions.Add(district.DistrictType, district.Center.WithinDistance(district.Radius).Shrink(1).ToHashSet());

            district
                .OnProgressChangedAsObservable()
                .Skip(1)
                .TakeWhile(_ => _scaffolds[district.DistrictType].Count < _balancing.ScaffoldCountPerDistrict)
                .Subscribe(_ => OnDistrictProgressChanged(district))
                .AddToScene();
        }

        private void OnDistrictProgressChanged(IMonumentDistrict district)
        {
            var scaffolds = _scaffolds[district.DistrictType];
            // Equal shares of DistrictProgressForAllScaffoldsPlaced: with 0.8 and 4 per district
            // and two scaffolds placed, the third needs progress 0.6. Only one scaffold is added
            // per change, even when progress passes several thresholds.
            var requiredDistrictProgress = _balancing.DistrictProgressForAllScaffoldsPlaced / _balancing.ScaffoldCountPerDistrict * (scaffolds.Count + 1);

            if (district.Progress >= requiredDistrictProgress)
            {
                var districtPositions = _districtPositions[district.DistrictType];
                // Candidates that do not already hold a scaffold center.
                var possiblePositions = districtPositions.Where(districtPosition => !scaffolds.Any(scaffold => scaffold.Center.Equals(districtPosition))).ToList();

                if (possiblePositions.Count == 0)
                {
                    Logger.LogWarning($"Could not find room to place scaffold in district {district.DistrictType}. Will take random position as fallback.");
                }

                // When every candidate is taken, the new scaffold may share a center with an
                // existing one.
                var scaffoldPosition = possiblePositions.Count > 0 ? possiblePositions.TakeRandomOne() : districtPositions.TakeRandomOne();
                var scaffoldVariation = Enums.GetValues<MonumentScaffoldVariation>().TakeRandomOne();
                // Sign of a random value in that range: -1 or 1, and 0 only for an exact zero
                // draw.
                var scaffoldOrientation = (int) System.Math.Sign(Random.Range(-1f, 1f));

                var scaffold = new MonumentScaffold(scaffoldPosition, scaffoldVariation, scaffoldOrientation);

                AddScaffold(district.DistrictType, scaffold);
            }
        }

        private void AddScaffold(MonumentDistrictType districtType, MonumentScaffold scaffold)
        {
            Logger.LogInfo($"Placed scaffold {scaffold.Variation} at {scaffold.Center} with orientation {scaffold.Orientation} for district {districtType}");

            // Added before the event so handlers see it in All; this count also drives the
            // TakeWhile cap.
            _scaffolds[districtType].Add(scaffold);

            OnScaffoldAdded?.Invoke(scaffold);
        }
    }
}
