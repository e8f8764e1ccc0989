/*
 * Gives IRepository over TierId and TierDto its own type, adding no members.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tiers
{
    public interface ITierRepository : IRepository<TierId, TierDto>
    {
    }
}
