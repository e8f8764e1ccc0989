/*
 * Manages the monument's pillars. It places the initial set, restores pillars from save data,
 * receives progress changes through OnProgressChanged, and raises OnPillarAdded when a pillar is
 * added.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Monument.Districts;
using RALVALOR.Core.Models.Monument.Pillars;

namespace RALVALOR.Core.Models.Monument.Pillars
{
    public delegate void PillarAddedHandler(MonumentPillar pillar);

    public interface IMonumentPillars
    {
        IEnumerable<MonumentPillar> All { get; }
        event PillarAddedHandler OnPillarAdded;

        void PlaceInitialPillars();
        void AddFromDto(MonumentPillarDto dto);
        void OnProgressChanged(float progress);

        MonumentPillarsDto ToDto();
    }
}
