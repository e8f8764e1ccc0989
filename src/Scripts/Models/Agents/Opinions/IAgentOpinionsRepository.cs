/*
 * Repository of agent opinion records, keyed by an int.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Agents.Opinions
{
    public interface IAgentOpinionsRepository : IRepository<int, AgentOpinionsDto>
    {
    }
}
