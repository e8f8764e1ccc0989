/*
 * Int-keyed repository of LocustHiveDto, adding nothing to IIntKeyRepository.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Locust.Hives {
    public interface ILocustHiveRepository : IIntKeyRepository<LocustHiveDto> {
    }
}
