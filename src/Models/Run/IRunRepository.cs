/*
 * Gives ISingleRepository of RunDto its own type, with no added members.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Run
{
    public interface IRunRepository : ISingleRepository<RunDto>
    {
    }
}
