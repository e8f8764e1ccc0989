/*
 * Repository of HerdDto records keyed by int, adding nothing to IRepository.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Animals
{
  public interface IHerdRepository : IRepository<int, HerdDto>
  {
  }
}
