/*
 * Holds red medicine farm DTOs keyed by int. Read passes data.buildings.redMedicineFarms to the
 * inherited SaveAll, and Write replaces that field with a new list built from FindAll's results.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class RedMedicineFarmRepository : Repository<int, RedMedicineFarmDto>, IRedMedicineFarmRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.redMedicineFarms);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.redMedicineFarms = FindAll().ToList();
        }
    }
}
