/*
 * Stores SectorDto entries keyed by SectorId. Read loads them from GameData.sectors, and Write
 * puts all of them back as a list.
 */
using System.Linq;
using RALVALOR.Core.Persistence;
using Zenject;

namespace RALVALOR.Core.Models.Sectors
{
    public class SectorRepository : Repository<SectorId, SectorDto>, ISectorRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.sectors);
        }

        public override void Write(GameData data)
        {
            data.sectors = FindAll().ToList();
        }
    }
}
