/*
 * Repository over the inner conflict type and its DTO, adding no members to the generic interface.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.InnerConflict.Definitions
{
    public interface IInnerConflictRepository : IRepository<InnerConflictType, InnerConflictDto>
    {
    }
}
