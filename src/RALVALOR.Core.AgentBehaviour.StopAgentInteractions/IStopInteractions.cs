using RALVALOR.Core.Time;

namespace RALVALOR.Core.AgentBehaviour.StopAgentInteractions
{
    public delegate void StopInteractionsChangedHandler();

    public enum StopInteractionsStatus
    {
        Ready,
        Active,
        Cooldown
    }

    /// <summary>
    /// Holds general information about the current state of <see cref="IStopInteractions"/>. 
    /// </summary>
    public interface IStopInteractions     
    {
        StopInteractionsStatus Status { get; }

        /// <summary>
        /// Influence costs to activate StopInteractions.
        /// </summary>
        int InfluenceCosts { get; }

        /// <summary>
        /// Returns true if the prerequisites are fulfilled to activate StopInteractions, otherwise false.
        /// </summary>
        bool CanBeActivated { get; }

        /// <summary>
        /// Ticks left in cooldown status
        /// </summary>
        int CooldownLeftInTicks { get; }

        /// <summary>
        /// Total duration in ticks the StopInteractions were/are active together with the ongoing active duration 
        /// </summary>
        int TotalActiveDuration { get; }
        
        event StopInteractionsChangedHandler OnChanged;
    }


    public interface IStopInteractionsService : ITickable
    {
        IStopInteractions StopInteractions { get; }

        /// <summary>
        /// Manually activates StopInteractions for longer periods.
        /// </summary>
        void Activate(bool skipCanBeActivatedCheck = false);

        /// <summary>
        /// Manually activates StopInteractions.
        /// </summary>
        void RemoveInfluenceAndActivate();
    }
}
