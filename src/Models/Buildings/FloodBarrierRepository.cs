/*
 * Holds flood barrier DTOs keyed by int. Read hands data.buildings.floodBarriers to the inherited
 * SaveAll, and Write replaces that field with a new list built from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class FloodBarrierRepository : Repository<int, FloodBarrierDto>, IFloodBarrierRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.floodBarriers);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.floodBarriers = FindAll().ToList();
        }
    }
}
