/*
 * Base assignment contract: a building exposes the behaviour type its workers run and the
 * registration holding those Agent workers.
 */
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Buildings.Assignments
{
    public interface IWorkersBuilding : IBuilding
    {
        BehaviourType Behaviour { get; }
        IRegistration<Agent> Workers { get; }
    }
}
