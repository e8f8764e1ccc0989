/*
 * Holds green medicine farm DTOs keyed by int. Read passes data.buildings.greenMedicineFarms to
 * the inherited SaveAll, and Write replaces that field with a new list built from FindAll.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class GreenMedicineFarmRepository : Repository<int, GreenMedicineFarmDto>, IGreenMedicineFarmRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.greenMedicineFarms);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.greenMedicineFarms = FindAll().ToList();
        }
    }
}
