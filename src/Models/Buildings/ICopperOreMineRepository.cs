/*
 * Gives IRepository over int and CopperOreMineDto its own type, adding no members.
 */
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public interface ICopperOreMineRepository : IRepository<int, CopperOreMineDto>
    {
    }
}
