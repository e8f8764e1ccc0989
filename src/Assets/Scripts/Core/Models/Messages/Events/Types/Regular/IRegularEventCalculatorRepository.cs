/*
 * Single-record repository for RegularEventCalculatorDto, adding nothing to ISingleRepository.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Messages.Events.Types.Regular {
    public interface IRegularEventCalculatorRepository : ISingleRepository<RegularEventCalculatorDto> {
    }
}
