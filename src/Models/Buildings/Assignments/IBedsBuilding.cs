/*
 * Declares a building whose beds are an agent registration, exposed read-only.
 */
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Registrations;

namespace RALVALOR.Core.Models.Buildings.Assignments
{
    public interface IBedsBuilding : IBuilding
    {
        IRegistration<Agent> Beds { get; }
    }
}
