/*
 * Generic registration list for identifiable entities. It registers, replaces and unregisters
 * members, exposes them both as objects and as ids, and tracks a settable capacity with derived
 * count and remaining-capacity values.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Buildings.Registrations
{
    public delegate void RegistrationChangedHandler();

    public enum RegistrationType
    {
        /// <summary>
        /// Each registration reports which of these five kinds it is through Type.
        /// </summary>
        Workers, SleepingTribeMembers, Explorers, Shamans, ShepherdGatewaySacrifice
    }

    public interface IRegistration<T> where T : IIdentifiable
    {
        event RegistrationChangedHandler OnChanged;

        RegistrationType Type { get; }
        IList<T> Registrants { get; }
        IList<int> Ids { get; }

        bool IsRegistered(T registrant);
        void Register(T registrant);
        void Replace(T registrantToReplace, T registrant);
        void Unregister(T registrant);

        int Count { get; }
        int CapacityLeft { get; }
        int Capacity { get; set; }
        bool HasCapacityLeft { get; }
        bool IsAutoRegister { get; }
        bool CanManuallyUnregister { get; }
        bool UnregisterManuallyPossible { get; }
    }
}
