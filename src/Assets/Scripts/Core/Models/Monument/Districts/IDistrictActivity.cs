/*
 * A tickable holder for which monument district, if any, is active, with a cooldown on changing
 * it. The active district and the remaining cooldown are announced through events.
 * SetActiveDistrict can bypass the cooldown through ignoreCooldown, and ToDto captures the state
 * for saving.
 */
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Monument.Districts
{
    public delegate void ActiveDistrictChangedHandler(Optional<MonumentDistrictType> districtActivity);
    public delegate void CooldownChangedHandler(int remainingCooldown);

    public interface IDistrictActivity : ITickable
    {
        event ActiveDistrictChangedHandler OnActiveDistrictChanged;
        event CooldownChangedHandler OnCooldownChanged;

        Optional<MonumentDistrictType> ActiveDistrict { get; }
        bool CanChangeActiveDistrict { get; }

        void SetActiveDistrict(MonumentDistrictType districtType, bool ignoreCooldown = false);
        void UnsetActiveDistrict();

        int RemainingChangeCooldown { get; }
        DistrictActivityDto ToDto();
    }
}
