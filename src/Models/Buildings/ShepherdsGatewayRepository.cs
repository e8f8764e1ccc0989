/*
 * Holds shepherds gateway DTOs keyed by int. Read hands data.buildings.shepherdsGateways to the
 * inherited SaveAll, and Write replaces that field with a new list built from FindAll's results.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class ShepherdsGatewayRepository : Repository<int, ShepherdsGatewayDto>, IShepherdsGatewayRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.shepherdsGateways);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.shepherdsGateways = FindAll().ToList();
        }
    }
}
