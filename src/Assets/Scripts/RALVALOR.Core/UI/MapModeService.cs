/*
 * Holds an on/off flag for every MapMode and raises an event only when a flag actually changes,
 * then adapts those events into UniRx streams. The dictionary is filled from every enum value
 * using EnabledAtStart, so a lookup never misses for a declared MapMode. ToggleMapMode hands off
 * to EnableMapMode or DisableMapMode, and each returns early when the mode is already in the
 * requested state, so listeners see only real transitions. OnToggledAsObservable merges one mode's
 * enabled and disabled events into a true/false stream that starts with the current state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Util;
using UniRx;

namespace RALVALOR.Core.UI
{
    /// <summary>
    /// Service that implements <see cref="IMapModeService"/>.
    /// </summary>
    public class MapModeService : IMapModeService
    {
        /// <summary>
        /// Built as the service is constructed, so if EnabledAtStart throws for any value,
        /// constructing the service fails.
        /// </summary>
        private readonly IDictionary<MapMode, bool> _mapModeStates = Enums.GetValues<MapMode>()
            .ToDictionary(mapMode => mapMode, mapMode => mapMode.EnabledAtStart());

        #region IMapModeService

        public event MapModeEnabledHandler OnMapModeEnabled;

        public event MapModeDisabledHandler OnMapModeDisabled;

        public bool IsEnabled(MapMode mapMode) => _mapModeStates[mapMode];

        public void ToggleMapMode(MapMode mapMode)
        {
            if (!_mapModeStates[mapMode]) {
                EnableMapMode(mapMode);
            } else {
                DisableMapMode(mapMode);
            }
        }

        public void EnableMapMode(MapMode mapMode)
        {
            if (_mapModeStates[mapMode]) {
                return;
            }

            // The guard above means this always sets the flag to true. The event fires after the
            // state is updated, so handlers that call IsEnabled see the new value.
            _mapModeStates[mapMode] = !_mapModeStates[mapMode];

            OnMapModeEnabled?.Invoke(mapMode);
        }

        public void DisableMapMode(MapMode mapMode)
        {
            if (!_mapModeStates[mapMode]) {
                return;
            }

            _mapModeStates[mapMode] = !_mapModeStates[mapMode];

            OnMapModeDisabled?.Invoke(mapMode);
        }

        #endregion
    }

    /// <summary>
    /// Extension methods for <see cref="IMapModeService"/>.
    /// </summary>
    public static class MapModeServiceExtensions
    {
        public static IObservable<bool> OnToggledAsObservable(this IMapModeService service, MapMode mapMode)
        {
            // The first value is read from IsEnabled when this method runs, not when a subscriber
            // attaches. For example, if the stream is made while Lighting is off and Lighting is
            // then enabled before anyone subscribes, the subscriber gets false and does not see
            // the change.
            return service.OnEnabledAsObservable()
                .Where(m => m == mapMode)
                .Select(_ => true)
                .Merge(service.OnDisabledAsObservable()
                    .Where(m => m == mapMode)
                    .Select(_ => false))
                .StartWith(service.IsEnabled(mapMode));
        }

        private static IObservable<MapMode> OnEnabledAsObservable(this IMapModeService service)
        {
            return Observable.FromEvent<MapModeEnabledHandler, MapMode>(
                h => new MapModeEnabledHandler(mapMode => h(mapMode)),
                h => service.OnMapModeEnabled += h,
                h => service.OnMapModeEnabled -= h
            );
        }

        private static IObservable<MapMode> OnDisabledAsObservable(this IMapModeService service)
        {
            return Observable.FromEvent<MapModeDisabledHandler, MapMode>(
                h => new MapModeDisabledHandler(mapMode => h(mapMode)),
                h => service.OnMapModeDisabled += h,
                h => service.OnMapModeDisabled -= h
            );
        }
    }
}
