/*
 * Keeps the single calculator DTO. Read stores the one taken from GameData, and Write puts the
 * stored value back into GameData through FindOne().Value.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Messages.Events.Types.Regular {
    public class RegularEventCalculatorRepository : SingleRepository<RegularEventCalculatorDto>, IRegularEventCalculatorRepository {
        public override void Read(GameData data) {
            Save(data.regularEventCalculator);
        }

        public override void Write(GameData data) {
            data.regularEventCalculator = FindOne().Value;
        }
    }
}
