/*
 * Moves the single saved monument between GameData and the repository. Read loads it only when the
 * monumentCreated flag is set, and Write copies the stored DTO back and sets the flag to match
 * whether one exists.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Monument {
    public class MonumentRepository : SingleRepository<MonumentDto>, IMonumentRepository {
        public override void Read(RALVALOR.Core.Persistence.GameData data) {
            if (data.monumentCreated) {
                base.Save(data.monument);
            }
        }

        public override void Write(RALVALOR.Core.Persistence.GameData data) {
            var monument = FindOne();
            if (monument.IsPresent) {
                data.monumentCreated = true;
                data.monument = monument.Value;
            }
            else {
                data.monumentCreated = false;
            }
        }
    }
}
