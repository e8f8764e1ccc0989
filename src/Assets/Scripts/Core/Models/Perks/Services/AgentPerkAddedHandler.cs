/*
 * Callback naming the agent id and the perk type added to it.
 */
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Perks.Services
{
    public delegate void AgentPerkAddedHandler(
        int agentId,
        PerkType perkType
    );
}
