/*
 * Store for the single saved stop-interactions state record.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.AgentBehaviour.StopAgentInteractions
{
    public interface IStopInteractionsRepository : ISingleRepository<StopInteractionsDto>
    {
    }
}
