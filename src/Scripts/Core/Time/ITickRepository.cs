/*
 * Store for the single saved record of the game tick.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Time
{
    public interface ITickRepository : ISingleRepository<TickDto>
    {
    }
}
