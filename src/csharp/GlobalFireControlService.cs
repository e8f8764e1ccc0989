/*
 * Tracks one on/off status, and a switchable flag, for all light-emitting buildings, and lets the
 * player flip them together with the F hotkey. Initialize watches each emitter's active and
 * can-be-changed streams plus building destruction; each such signal recomputes the status by
 * scanning all emitters. Toggle only writes each building's Active flag and does not set Status
 * itself; Status is updated only by CalculateStatus. The extension exposes OnChanged as a stream
 * of the current Status, starting with its value at call time.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Models.GlobalFireControl
{
    public class GlobalFireControlService :
        IGlobalFireControlService, IInitializable
    {
        private readonly IBuildingService _buildingService;

        public GlobalFireControlStatus Status { get; private set; } = GlobalFireControlStatus.Off;

        private bool _canBeSwitchedOn;

        [Inject]
        public GlobalFireControlService(
            IBuildingService buildingService)
        {
            _buildingService = buildingService;
        }

        public event GlobalFireControlChangedHandler OnChanged;

        /// <summary>
        /// Turning off is allowed whenever Status is On. Turning on needs every emitter to have
        /// reported CanBeActivated at the last recalculation.
        /// </summary>
        public bool CanBeToggled => Status == GlobalFireControlStatus.On || _canBeSwitchedOn;

        public void Toggle()
        {
            var oldStatus = Status;

            foreach (var hasLightEmitting in _buildingService.GetBuildingsOfType<IHasLightEmitting>())
            {
                // Every emitter gets the same value: all are activated when the status was Off and
                // deactivated when it was On, whatever each building's own state.
                hasLightEmitting.Active = oldStatus == GlobalFireControlStatus.Off;
            }
        }

        public KeyCode Hotkey => KeyCode.F;

        public void Initialize()
        {
            // Observe receives a per-building stream selector. Buildings that emit no light map to
            // an empty stream, so they never trigger a recalculation.
            _buildingService.Observe(
                    building => building is IHasLightEmitting hasLightEmitting
                        ? Observable.Merge(
                            hasLightEmitting.Activatable.OnChangedAsObservable(), 
                            hasLightEmitting.Activatable.OnCanBeChangedChangedAsObservable())
                        : Observable.Empty<bool>())
                .Subscribe(_ => CalculateStatus())
                .AddToScene();

            _buildingService.OnBuildingDestroyedAsObservable()
                .Subscribe(building =>
                {
                    if (building is IHasLightEmitting)
                    {
                        CalculateStatus();
                    }
                })
                .AddToScene();
        }

        private void CalculateStatus()
        {
            var canBeSwitchedOn = true;
            // Status becomes On if at least one emitter is active, Off otherwise. With no
            // light-emitting buildings it is Off, and _canBeSwitchedOn stays true.
            GlobalFireControlStatus? status = null;
            
            foreach (var hasLightEmitting in _buildingService.GetBuildingsOfType<IHasLightEmitting>())
            {
                canBeSwitchedOn = canBeSwitchedOn && hasLightEmitting.Activatable.CanBeActivated;

                if (status == null && hasLightEmitting.Active)
                {
                    status = GlobalFireControlStatus.On;
                }
            }

            _canBeSwitchedOn = canBeSwitchedOn;
            Status = status ?? GlobalFireControlStatus.Off;

            // Raised on every recalculation, even when neither value changed.
            OnChanged?.Invoke();
        }
    }

    public static class GlobalFireControlServiceExtensions
    {
        public static IObservable<GlobalFireControlStatus> OnStatusChangedAsObservable(this
            IGlobalFireControlService service)
        {
            return Observable.FromEvent<GlobalFireControlChangedHandler, GlobalFireControlStatus>(
                    h => () => h(service.Status),
                    h => service.OnChanged += h,
                    h => service.OnChanged -= h)
                .StartWith(service.Status);
        }
    }
}
