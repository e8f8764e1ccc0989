/*
 * Holds yellow medicine farm DTOs keyed by int. Read passes data.buildings.yellowMedicineFarms to
 * the inherited SaveAll, and Write replaces that field with a new list built from everything
 * FindAll returns.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class YellowMedicineFarmRepository : Repository<int, YellowMedicineFarmDto>, IYellowMedicineFarmRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.yellowMedicineFarms);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.yellowMedicineFarms = FindAll().ToList();
        }
    }
}
