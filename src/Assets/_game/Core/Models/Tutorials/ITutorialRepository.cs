/*
 * Repository of TutorialDto keyed by TutorialId, adding nothing to IRepository.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tutorials {
	public interface ITutorialRepository : IRepository<TutorialId, TutorialDto> {
	}
}
