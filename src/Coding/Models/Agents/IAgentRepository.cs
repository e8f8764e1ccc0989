/*
 * Gives IIntKeyRepository of AgentDto its own type, with no added members.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Agents
{
    public interface IAgentRepository : IIntKeyRepository<AgentDto>
    {
    }
}
