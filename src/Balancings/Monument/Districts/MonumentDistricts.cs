/*
 * Holds at most one district per district type for a monument and lays them out around the
 * monument center. CreateInitialDistricts rolls each district's radius from its balancing, gives
 * the Relic district the monument center itself and places every other type in a randomly chosen
 * one of four fixed directions, pushed out past the center area. The keyed store then answers
 * lookups by type, finds the district a builder is registered with, and aggregates positions,
 * progress and save data across the districts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Monument;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Models.Monument.Districts
{
    public class MonumentDistricts : IMonumentDistricts
    {
        /// <summary>
        /// Live view of the stored districts, so it reflects later Add calls.
        /// </summary>
        public IEnumerable<IMonumentDistrict> All => _districts.Values;
        
        private readonly Position _monumentCenter;
        private readonly IMonumentBalancing _balancing;
        /// <summary>
        /// Keyed by type so that Add can reject a second district of the same type.
        /// </summary>
        private readonly IDictionary<MonumentDistrictType, IMonumentDistrict> _districts = new Dictionary<MonumentDistrictType, IMonumentDistrict>();

        public MonumentDistricts(
            Position monumentCenter,
            IMonumentBalancing balancing)
        {
            _monumentCenter = monumentCenter;
            _balancing = balancing;
        }

        public void CreateInitialDistricts()
        {
            var districtTypes = Util.Enums.GetValues<MonumentDistrictType>().ToList();
            // One slot fewer than there are types, because Relic takes no slot; slots are the
            // indices CalculateDistrictCenterPosition understands. Removing each taken slot keeps
            // two districts from sharing a direction.
            var leftoverDistrictPositions = new HashSet<int>(Enumerable.Range(0, districtTypes.Count - 1));
            
            foreach (var districtType in districtTypes)
            {
                var districtBalancing = _balancing.GetDistrictBalancing(districtType);
                // The radius is rolled for Relic too, although Relic stays on the monument center.
                var districtRadius = Util.Randomness.Random.Range(districtBalancing.MinRadius, districtBalancing.MaxRadius);
                var districtCenter = _monumentCenter;

                if (districtType != MonumentDistrictType.Relic)
                {
                    var takenDistrictPosition = leftoverDistrictPositions.TakeRandomOne();
                    leftoverDistrictPositions.Remove(takenDistrictPosition);
                    districtCenter = CalculateDistrictCenterPosition(takenDistrictPosition, districtRadius);
                }

                var monumentDistrict = new MonumentDistrict(
                    districtType,
                    districtCenter,
                    districtBalancing,
                    districtRadius
                );
                
                Add(monumentDistrict);
            }
        }

        private Position CalculateDistrictCenterPosition(int districtIndex, int districtRadius)
        {
            // With CenterRadius 4 and a rolled radius of 3, the district center lies 7 steps from
            // the monument center in the slot's direction.
            var offsetFromCenter = _balancing.CenterRadius + districtRadius;
            return districtIndex switch
            {
                0 => _monumentCenter.GoUpRight(offsetFromCenter),
                1 => _monumentCenter.GoRight(offsetFromCenter),
                2 => _monumentCenter.GoLeft(offsetFromCenter),
                3 => _monumentCenter.GoUpLeft(offsetFromCenter),
                // Note: Needs to be changed if more districts are added
                _ => throw new InvalidOperationException("Invalid district index"),
            };
        }

        public void Add(IMonumentDistrict district)
        {
            if (_districts.ContainsKey(district.DistrictType))
            {
                // A duplicate type throws instead of replacing the existing district.
                throw new Exception($"District of type {district.DistrictType} already exists");
            }

            _districts.Add(district.DistrictType, district);
        }
        
        /// <summary>
        /// Throws KeyNotFoundException when no district of that type has been added.
        /// </summary>
        public IMonumentDistrict Get(MonumentDistrictType districtType) => _districts[districtType];

        public bool TryGetRegisteredDistrictForBuilder(int builderId, out IMonumentDistrict monumentDistrict)
        {
            // Takes the first district whose registration lists the builder; when none does, the
            // out value is null and the result false.
            var district = _districts.Values.FirstOrDefault(district => district.AgentRegistration.IsRegisteredAsBuilder(builderId));
            if (district != null)
            {
                monumentDistrict = district;
                return true;
            }

            monumentDistrict = null;
            return false;
        }

        public IEnumerable<MonumentDistrictDto> ToDtos() => _districts.Values.Select(district => district.ToDto());

        /// <summary>
        /// Positions covered by overlapping districts appear once per district, since SelectMany
        /// does not remove duplicates.
        /// </summary>
        public IEnumerable<Position> GetDistrictPositions() =>
            _districts.Values.SelectMany(district => district.Center.WithinDistance(district.Radius));

        /// <summary>
        /// Unweighted mean of each district's Progress, so every district counts equally whatever
        /// its size; Enumerable.Average throws InvalidOperationException while no district has been
        /// added.
        /// </summary>
        public float TotalProgress => _districts.Values.Average(district => district.Progress);
    }
}
