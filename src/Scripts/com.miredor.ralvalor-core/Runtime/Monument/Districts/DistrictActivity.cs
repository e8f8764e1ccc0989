/*
 * Keeps track of which monument district is active, if any, and of a countdown that controls when
 * it may be switched. SetActiveDistrict stores the district and restarts the countdown at the
 * configured length. Each Tick then lowers the countdown by one until it reaches zero, and at that
 * point CanChangeActiveDistrict is true again. Changes to the district and to the countdown raise
 * events, which the extension observables wrap. ToDto and FromDto carry the district and the
 * remaining countdown through persistence.
 */
using System;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;

namespace RALVALOR.Core.Models.Monument.Districts
{
    public class DistrictActivity : IDistrictActivity, ITickable
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(DistrictActivity));

        /// <summary>
        /// Number of ticks that one change blocks further changes; SetActiveDistrict copies it into
        /// RemainingChangeCooldown.
        /// </summary>
        private readonly int _changeCooldown;

        private Optional<MonumentDistrictType> _activeDistrict;

        public event ActiveDistrictChangedHandler OnActiveDistrictChanged;
        public event CooldownChangedHandler OnCooldownChanged;

        /// <summary>
        /// Starts at 0 on construction, so a new instance can set a district at once.
        /// </summary>
        public int RemainingChangeCooldown { get; private set; }

        public Optional<MonumentDistrictType> ActiveDistrict
        {
            get => _activeDistrict;
            // Raises OnActiveDistrictChanged on every assignment, even when the value is
            // unchanged.
            private set
            {
                _activeDistrict = value;
                OnActiveDistrictChanged?.Invoke(_activeDistrict);
            }
        }

        public bool CanChangeActiveDistrict => RemainingChangeCooldown <= 0;

        public DistrictActivity(int changeCooldown)
        {
            _changeCooldown = changeCooldown;
            _activeDistrict = Optional<MonumentDistrictType>.Empty;
        }

        /// <summary>
        /// The object initializer goes through the private setter, so OnActiveDistrictChanged fires
        /// here, on an object nobody has subscribed to yet.
        /// </summary>
        public static DistrictActivity FromDto(DistrictActivityDto dto, int changeCooldown)
        {
            return new DistrictActivity(changeCooldown)
            {
                ActiveDistrict = dto.DistrictActivity,
                RemainingChangeCooldown = dto.RemainingChangeCooldown
            };
        }

        /// <summary>
        /// The tick argument is not read, and each call counts as one step. Example: with a
        /// cooldown of 3, three ticks take it 3→2→1→0, and later ticks do nothing and raise no
        /// event.
        /// </summary>
        public void Tick(Tick tick)
        {
            if (!CanChangeActiveDistrict)
            {
                RemainingChangeCooldown--;
                OnCooldownChanged?.Invoke(RemainingChangeCooldown);
            }
        }

        /// <summary>
        /// ignoreCooldown lets a caller force the change, and the cooldown restarts in either case.
        /// </summary>
        public void SetActiveDistrict(MonumentDistrictType districtType, bool ignoreCooldown = false)
        {
            if (!CanChangeActiveDistrict && !ignoreCooldown)
            {
                throw new InvalidOperationException("Cannot change active district.");
            }

            ActiveDistrict = Optional.OfEnum(districtType);
            RemainingChangeCooldown = _changeCooldown;
            OnCooldownChanged?.Invoke(RemainingChangeCooldown);
            Logger.LogInfo($"Active district changed to {districtType}.");
        }

        /// <summary>
        /// Clearing leaves the cooldown untouched, so a running countdown still blocks the next
        /// SetActiveDistrict.
        /// </summary>
        public void UnsetActiveDistrict()
        {
            if (ActiveDistrict.IsEmpty) throw new InvalidOperationException("Cannot unset active district when no district is active.");
            ActiveDistrict = Optional<MonumentDistrictType>.Empty;
            Logger.LogInfo("Active district unset.");
        }

        public DistrictActivityDto ToDto()
        {
            return new DistrictActivityDto(ActiveDistrict, RemainingChangeCooldown);
        }
    }
}
