/*
 * Loads saved tutorial DTOs from GameData into the repository and writes all stored ones back.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tutorials {
	public class TutorialRepository : Repository<TutorialId, TutorialDto>, ITutorialRepository {
		public override void Read(GameData data) {
			SaveAll(data.tutorials);
		}

		public override void Write(GameData data) {
			data.tutorials = FindAll().ToList();
		}
	}
}
