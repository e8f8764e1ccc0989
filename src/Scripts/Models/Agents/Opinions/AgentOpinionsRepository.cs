/*
 * Copies agent opinion DTOs between the repository and the GameData save object. Read loads
 * data.agentOpinions into the repository, and Write replaces that list with every stored DTO.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Agents.Opinions
{
    public class AgentOpinionsRepository : Repository<int, AgentOpinionsDto>, IAgentOpinionsRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.agentOpinions);
        }
        
        public override void Write(GameData data)
        {
            data.agentOpinions = FindAll().ToList();
        }
    }
}
