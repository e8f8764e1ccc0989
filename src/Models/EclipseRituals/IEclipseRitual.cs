/*
 * A tickable eclipse ritual that receives its balancing through Initialize. Agents can join and
 * leave, and membership can be checked. CanStartRitual, CostsInInfluence and CooldownLeftInTicks
 * describe whether and at what cost Start can begin it.
 */
using RALVALOR.Core.Balancings.Buildings.TheFire;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.EclipseRituals
{
    public delegate void EclipseRitualChangedHandler();

    public delegate void EclipseRitualStatusChangedHandler(EclipseRitualStatus status);
    
    public delegate void EclipseRitualConcludedHandler();

    /// <summary>
    /// OnRitualStatusChanged passes one of these five phases; OnChanged and OnRitualConcluded carry
    /// no arguments, so their handlers must read Status again.
    /// </summary>
    public enum EclipseRitualStatus
    {
        Preparing, CallingTheTribe, Ongoing, Cooldown, Ending
    }

    public interface IEclipseRitual : ITickable
    {
        event EclipseRitualChangedHandler OnChanged;
        event EclipseRitualConcludedHandler OnRitualConcluded;
        event EclipseRitualStatusChangedHandler OnRitualStatusChanged;
        void Initialize(IEclipseRitualBalancing balancing);
        EclipseRitualStatus Status { get; }
        bool CanStartRitual { get; }
        
        int CooldownLeftInTicks { get; }

        void Join(Agent agent);
        bool HasJoined(Agent agent);
        void Leave(Agent agent);
        void Start();
        int CostsInInfluence { get; }
    }

    /// <summary>
    /// The building side holds a settable ritual and uses the same building base set as IHasAccount
    /// and the other building interfaces.
    /// </summary>
    public interface IEclipseRitualBuilding : Buildings.IBuilding, ITickable, IPositionable,
        IPositionRestriction, IFocusable
    {
        IEclipseRitual EclipseRitual { get; set; }
    }
}
