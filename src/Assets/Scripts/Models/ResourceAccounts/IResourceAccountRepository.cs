/*
 * Stores ResourceAccountDto records under QuadrantId keys, with no members beyond IRepository.
 */
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.ResourceStorages
{
    public interface IResourceAccountRepository : IRepository<QuadrantId, ResourceAccountDto>
    {
    }
}
