/*
 * Copies the night horn DTO from game data into this single-entry repository on read, and back on
 * write.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.NightHorn
{
	public class NightHornRepository : SingleRepository<NightHornDto>, INightHornRepository
	{
		public override void Read(GameData data)
			=> Save(data.nightHorn);

		public override void Write(GameData data)
			=> data.nightHorn = FindOne().Value;
	}
}
