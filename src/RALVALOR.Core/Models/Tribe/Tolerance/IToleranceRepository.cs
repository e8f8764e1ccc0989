/*
 * Names the tolerance DTO repository on the single repository interface, adding no members.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tribe.Tolerance {
	public interface IToleranceRepository : ISingleRepository<ToleranceDto> {
	}
}
