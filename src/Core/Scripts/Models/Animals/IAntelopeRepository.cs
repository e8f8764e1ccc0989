/*
 * Repository of AntelopeDto records keyed by int, with no members of its own.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Animals
{
  public interface IAntelopeRepository : IRepository<int, AntelopeDto>
  {
  }
}
