/*
 * A tickable monument made up of districts, pillars, scaffolds, an altar, a sacrifice sequence and
 * a set of positions, plus the state of which district is active. ActiveMonumentDistrict is an
 * Optional and may be empty, so callers must check it before use.
 */
using RALVALOR.Core.Models.Monument.Altar;
using RALVALOR.Core.Models.Monument.Districts;
using RALVALOR.Core.Models.Monument.Pillars;
using RALVALOR.Core.Models.Monument.Sacrificing;
using RALVALOR.Core.Models.Monument.Scaffolds;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Monument
{
    public interface IMonument : ITickable
    {
        Optional<IMonumentDistrict> ActiveMonumentDistrict { get; }
        IMonumentDistricts Districts { get; }
        IMonumentPillars Pillars { get; }
        IDistrictActivity DistrictActivity { get; }
        IMonumentAltar Altar { get; }
        IMonumentSacrifice Sacrifice { get; }
        IMonumentScaffolds Scaffolds { get; }
        IMonumentPositions Positions { get; }
    }
}
