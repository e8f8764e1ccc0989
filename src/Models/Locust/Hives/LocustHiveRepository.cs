/*
 * Moves hive DTOs and the next hive id between the in-memory repository and the saved game data.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Locust.Hives {

    public class LocustHiveRepository : IntKeyRepository<LocustHiveDto>, ILocustHiveRepository {
        public override void Read(GameData data) {
            // Restoring NextId continues the id sequence from the save.
            NextId = data.nextLocustHiveId;
            SaveAll(data.locustHives);
        }

        public override void Write(GameData data) {
            data.nextLocustHiveId = NextId;
            data.locustHives      = FindAll().ToList();
        }
    }

}
