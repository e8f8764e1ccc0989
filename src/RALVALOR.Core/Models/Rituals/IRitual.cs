/*
 * Declares a ticked ritual with a five-step status, a set of attending agents, a settable medicine
 * type and cooldown timing. Events cover general changes, status moves, spiritual progress and
 * conclusion. Initialize takes the balancing and modifiers. Join, HasJoined and Leave manage
 * attendees, and Start sits beside the CanStartRitual flag and the unavailability reasons.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using RALVALOR.Core.Balancings.Buildings.SpiritLodge;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Medicine;

namespace RALVALOR.Core.Models.Rituals
{
    public delegate void RitualChangedHandler();
    /// <summary>
    /// Attendees at conclusion arrive as an ISet, so each agent appears at most once.
    /// </summary>
    public delegate void RitualConcludedHandler(ISet<Agent> attendees);
    public delegate void SpiritualProgressGainedHandler(MedicineType medicineType, int spiritualUpgradeProgress);
    public delegate void RitualStatusChangedHandler(RitualStatus status);

    /// <summary>
    /// Implicit values run from Preparing at 0 to Ending at 4, so default(RitualStatus) is
    /// Preparing.
    /// </summary>
    public enum RitualStatus
    {
        Preparing,
        CallingTheTribe,
        Ongoing,
        Cooldown,
        Ending
    }

    public enum RitualUnavailabilityReason
    {
        NoShamanAssigned,
        ShamanUnavailable,
        InDeepWater
    }
    
    public interface IRitual : Time.ITickable
    {
        event RitualChangedHandler OnChanged;
        
        event RitualConcludedHandler OnRitualConcluded;
        
        event SpiritualProgressGainedHandler OnSpiritualProgressGained;

        event RitualStatusChangedHandler OnRitualStatusChanged;
        
        void Initialize(IRitualBalancing balancing, RitualModifiers modifiers);
        
        RitualStatus Status { get; }
        
        MedicineType MedicineType { get; set; }
        
        bool CanStartRitual { get; }
        
        bool CanChangeMedicineType { get; }

        int CooldownLeftInTicks { get; }
        
        int EndingStepDurationInTicks { get; }
        
        void Join(Agent agent);
        bool HasJoined(Agent agent);
        void Leave(Agent agent);

        void Start();
        
        bool UsesAllMedicineTypes { get; }

        /// <summary>
        /// NotNull marks the returned sequence as never null, so callers can iterate it without a
        /// null check; having no reasons means an empty sequence.
        /// </summary>
        [NotNull] IEnumerable<RitualUnavailabilityReason> GetUnavailabilityReasons();
        
        IEnumerable<Agent> Attendees { get; }
        
        /// <summary>
        /// Takes a window in ticks, the same unit as CooldownLeftInTicks and
        /// EndingStepDurationInTicks.
        /// </summary>
        bool WasPerformedWithinLast(int ticks);
    }
}
