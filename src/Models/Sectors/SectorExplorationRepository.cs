/*
 * Stores SectorExplorationDto entries keyed by quadrant id. Read fills the repository from
 * GameData.sectorExploration, and Write puts every stored entry back as a list.
 */
using System.Linq;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;
using Zenject;

namespace RALVALOR.Core.Models.Sectors
{
    public class SectorExplorationRepository : Repository<QuadrantId, SectorExplorationDto>, ISectorExplorationRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.sectorExploration);
        }

        public override void Write(GameData data)
        {
            data.sectorExploration = FindAll().ToList();
        }
    }
}
