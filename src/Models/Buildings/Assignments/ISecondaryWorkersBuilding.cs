/*
 * Adds a second Agent worker registration and a separate behaviour type to IWorkersBuilding, so
 * one building can hold two worker groups.
 */
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Registrations;

namespace RALVALOR.Core.Models.Buildings.Assignments
{
    public interface ISecondaryWorkersBuilding : IWorkersBuilding
    {
        IRegistration<Agent> SecondaryWorkers { get; }
        
        BehaviourType SecondaryBehaviour { get; }
    }
}
