/*
 * The collection of monument districts, with initial creation, lookup by type, and lookup of the
 * district a builder id is registered with. It also reports total progress across them and their
 * positions, and exports save data.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Monument.Districts
{
    public interface IMonumentDistricts
    {
        IEnumerable<IMonumentDistrict> All { get; }
        void Add(IMonumentDistrict district);
        void CreateInitialDistricts();
        IMonumentDistrict Get(MonumentDistrictType districtType);
        bool TryGetRegisteredDistrictForBuilder(int builderId, out IMonumentDistrict monumentDistrict);
        IEnumerable<MonumentDistrictDto> ToDtos();
        IEnumerable<Position> GetDistrictPositions();
        float TotalProgress { get; }
    }
}
