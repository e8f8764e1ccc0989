/*
 * Copies the single tolerance DTO from GameData into the repository on read, and back into
 * GameData on write.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tribe.Tolerance {
	public class ToleranceRepository : SingleRepository<ToleranceDto>, IToleranceRepository {
        public override void Read(GameData data) {
			Save(data.tolerance);
		}

		public override void Write(GameData data) {
			data.tolerance = FindOne().Value;
		}
	}

}
