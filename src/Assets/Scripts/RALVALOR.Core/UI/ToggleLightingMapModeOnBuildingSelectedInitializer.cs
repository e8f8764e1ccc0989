/*
 * Turns the Lighting map mode on or off as the building selection moves between buildings that
 * emit light and buildings that do not.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.UI
{
    public class ToggleLightingMapModeOnBuildingSelectedInitializer : IInitializable
    {
        private readonly IMapModeService _mapModeService;
        private readonly ISelectedBuildingService _selectedBuildingService;

        [Inject]
        public ToggleLightingMapModeOnBuildingSelectedInitializer(IMapModeService mapModeService, ISelectedBuildingService selectedBuildingService)
        {
            _mapModeService = mapModeService;
            _selectedBuildingService = selectedBuildingService;
        }

        public void Initialize()
        {
            _selectedBuildingService.OnBuildingSelectedAsObservable()
                .Subscribe(tuple => {
                    // Only a change of kind has an effect. Going from a non-light building to a
                    // light one enables Lighting, and going from a light building to a non-light
                    // one disables it. Light to light, or non-light to non-light, leaves the mode
                    // as it is.
                    var (oldValue, newValue) = tuple;
                    var oldValueBuildingLightEnabled = LightMapModeEnabled(oldValue);
                    var newValueBuildingLightEnabled = LightMapModeEnabled(newValue);

                    if (!oldValueBuildingLightEnabled && newValueBuildingLightEnabled)
                        _mapModeService.EnableMapMode(MapMode.Lighting);

                    if (oldValueBuildingLightEnabled && !newValueBuildingLightEnabled)
                        _mapModeService.DisableMapMode(MapMode.Lighting);
                }).AddToScene();
        }

        /// <summary>
        /// A null building fails the type test and counts as not emitting light, so clearing a
        /// selection of a light-emitting building disables Lighting.
        /// </summary>
        private static bool LightMapModeEnabled(IBuilding building) {
            return building is IHasLightEmitting;
        }
    }
}
