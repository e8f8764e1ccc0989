/*
 * Holds explorer platform DTOs keyed by int. Read passes data.buildings.explorerPlatforms to the
 * inherited SaveAll, and Write replaces that field with a new list built from FindAll's results.
 */
using System.Linq;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class ExplorerPlatformRepository : Repository<int, ExplorerPlatformDto>, IExplorerPlatformRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.buildings.explorerPlatforms);
        }
        
        public override void Write(GameData data)
        {
            data.buildings.explorerPlatforms = FindAll().ToList();
        }
    }
}
