/*
 * Service for agent perks, ticked by game time, with no further members.
 */
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Perks.Services
{
    public interface IAgentPerkService : ITickable
    {
    }
}
