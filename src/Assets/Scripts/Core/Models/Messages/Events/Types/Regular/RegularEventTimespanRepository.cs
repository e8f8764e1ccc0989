/*
 * Keeps the single timespan DTO. Read stores the one from GameData, and Write copies the stored
 * value back through FindOne().Value.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Messages.Events.Types.Regular {
    public class RegularEventTimespanRepository : SingleRepository<RegularEventTimespanDto>, IRegularEventTimespanRepository {
        public override void Read(GameData data) {
            Save(data.regularEventTimespan);
        }

        public override void Write(GameData data) {
            data.regularEventTimespan = FindOne().Value;
        }
    }
}
