/*
 * Describes a caravan: a tickable, identifiable subject that carries agents, an optional ox, a
 * torch and a resource storage toward a destination quadrant while running a contextualized
 * behaviour. Its life cycle is a settable CaravanStatus, and events cover status changes, arrival,
 * agent-list changes and destruction.
 */
using System.Collections.Generic;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Caravan
{
    public delegate void CaravanArrivedAtDestinationHandler(ICaravan caravan);
    public delegate void OnStatusChangedHandler(ICaravan caravan, CaravanStatus status);
    public delegate void CaravanDestroyedHandler(ICaravan caravan);
    public delegate void CaravanAgentsChangedHandler(IReadOnlyList<Agent> agents);

    /// <summary>
    /// Status has a public setter, so any holder of an ICaravan can move the caravan between these
    /// six values, not only the caravan itself.
    /// </summary>
    public enum CaravanStatus
    {
        Preparing,
        WaitingForAgents,
        Moving,
        Disappearing,
        WaitingForFire,
        MovingToFire
    }

    /// <summary>
    /// Keys for caravan attributes; two of them concern the torch light.
    /// </summary>
    public enum CaravanAttributeType
    {
        TravelTime,
        AgentCapacity,
        TorchLightIntensity,
        TorchLightRadius
    }
    
    public partial interface ICaravan : ISubject, IIdentifiable, ITickable
    {
        event CaravanArrivedAtDestinationHandler OnArrivedAtDestination;
        event OnStatusChangedHandler OnStatusChanged;
        event CaravanDestroyedHandler OnDestroyed;
        event CaravanAgentsChangedHandler OnCaravanAgentsChanged;
        IResourceStorage ResourceStorage { get; }
        IContextualizedBehaviour Behaviour { get; }
        CaravanType Type { get; }
        void Destroy();
        bool AgentIsOnCaravan(Agent agent);
        CaravanStatus Status { get; set; }
        ITorch Torch { get; }
        QuadrantId Destination { get; }
        IReadOnlyList<Agent> Agents { get; }
        Ox? Ox { get; }
    }
}
