/*
 * Copies the automation DTO from the game data's nightHornAutomation field into this single-entry
 * repository on read, and back on write.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.NightHorn
{
	public class NightHornAutomationRepository : SingleRepository<NightHornAutomationDto>, INightHornAutomationRepository
	{
		public override void Read(GameData data)
			=> Save(data.nightHornAutomation);

		public override void Write(GameData data)
			=> data.nightHornAutomation = FindOne().Value;
	}
}
