/*
 * Holds beacon DTOs keyed by int: Read hands data.buildings.beacons to the inherited SaveAll, and
 * Write replaces that field with a new list built from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class BeaconRepository : Repository<int, BeaconDto>, IBeaconRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.beacons);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.beacons = FindAll().ToList();
        }
    }
}
