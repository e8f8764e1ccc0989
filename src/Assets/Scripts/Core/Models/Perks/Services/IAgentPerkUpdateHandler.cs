/*
 * Per-agent update hook in the perk services; it takes the agent to update.
 */
using RALVALOR.Core.Models.Agents;

namespace RALVALOR.Core.Models.Perks.Services
{
    public interface IAgentPerkUpdateHandler
    {
        void Update(
            Agent agent
        );
    }
}
