/*
 * Single-record repository of NightHornAutomationDto with no members beyond ISingleRepository.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.NightHorn
{
	public interface INightHornAutomationRepository : ISingleRepository<NightHornAutomationDto>
	{
	}
}
