/*
 * Moves the agent records and the next-id counter between a GameData snapshot and the repository,
 * in both directions.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Agents
{
    public class AgentRepository : IntKeyRepository<AgentDto>, IAgentRepository
    {

        public override void Read(GameData data)
        {
            NextId = data.nextAgentId;
            SaveAll(data.agents);
        }

        public override void Write(GameData data)
        {
            data.nextAgentId = NextId;
            data.agents = FindAll().ToList();
        }
    }
}
