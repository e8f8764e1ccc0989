/*
 * Keeps one on/off status for all buildings that can be set to kill locust hives, and lets it be
 * toggled for all of them at once. Initialize clears the flag on every such building when a locust
 * disaster ends. It also recomputes the status whenever one of these buildings changes its flag or
 * is destroyed. Status is On only while every such building has the flag set, and the setter
 * raises OnChanged only on a real change. When no such building exists, Toggle flips Status
 * directly and CalculateStatus leaves it unchanged.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.GlobalShouldKillLocustHivesControl
{
    public class GlobalShouldKillLocustHivesControlService :
        IGlobalShouldKillLocustHivesControlService, IInitializable
    {
        private readonly IBuildingService _buildingService;
        
        private readonly IDisasterService _disasterService;

        private GlobalShouldKillLocustHivesControlStatus _status = GlobalShouldKillLocustHivesControlStatus.Off;

        [Inject]
        public GlobalShouldKillLocustHivesControlService(
            IBuildingService buildingService,
            IDisasterService disasterService)
        {
            _buildingService = buildingService;
            _disasterService = disasterService;
        }

        public event GlobalShouldKillLocustHivesControlChangedHandler OnChanged;

        public GlobalShouldKillLocustHivesControlStatus Status
        {
            get => _status;
            private set
            {
                if (_status != value)
                {
                    _status = value;
                    OnChanged?.Invoke();
                }
            }
        }

        public void Initialize()
        {
            // Only locust disasters pass the filter, and each one that ends switches the flag off
            // on every current building.
            _disasterService.OnDisasterEndedAsObservable()
                .Where(e => e.DisasterType == DisasterType.Locust)
                .Subscribe(_ =>
                {
                    foreach (var building in ShouldKillLocustHivesBuildings)
                    {
                        building.ShouldKillLocustHives = false;
                    }
                })
                .AddToScene();

            _buildingService.Observe(
                    building => building is IShouldKillLocustHivesBuilding ShouldKillLocustHivesBuilding
                        ? ShouldKillLocustHivesBuilding.OnShouldKillLocustHivesChangedAsObservable()
                        : Observable.Empty<bool>())
                .Subscribe(_ => CalculateStatus())
                .AddToScene();

            _buildingService.OnBuildingDestroyedAsObservable()
                .Subscribe(building =>
                {
                    if (building is IShouldKillLocustHivesBuilding)
                    {
                        CalculateStatus();
                    }
                })
                .AddToScene();
        }

        public void Toggle()
        {
            // Read once before the loop, so every building gets the same value. An On status
            // clears all flags and an Off status sets them all, whatever each building held.
            var shouldKillLocustHives = Status;
            // Stays true only when the loop finds no building. In that case Status is flipped here
            // directly.
            var didNotToggleAny = true;
            
            foreach (var building in ShouldKillLocustHivesBuildings)
            {
                didNotToggleAny = false;
                building.ShouldKillLocustHives = shouldKillLocustHives == GlobalShouldKillLocustHivesControlStatus.Off;
            }

            if (didNotToggleAny)
            {
                Status = Status == GlobalShouldKillLocustHivesControlStatus.On
                    ? GlobalShouldKillLocustHivesControlStatus.Off
                    : GlobalShouldKillLocustHivesControlStatus.On;
            }
        }

        private void CalculateStatus()
        {
            // Becomes true as soon as the loop finds at least one building; only then is Status
            // assigned.
            var didNotToggleAny = false;

            GlobalShouldKillLocustHivesControlStatus? newStatus = null;
            
            foreach (var building in ShouldKillLocustHivesBuildings)
            {
                didNotToggleAny = true;
                
                // The first building with the flag cleared fixes the result at Off. For example,
                // flags true, false, true give Off, while true, true give On.
                if (newStatus == null && !building.ShouldKillLocustHives)
                {
                    newStatus = GlobalShouldKillLocustHivesControlStatus.Off;
                }
            }

            // With no buildings left, for example after the last one is destroyed, Status keeps
            // its previous value.
            if (didNotToggleAny)
            {
                Status = newStatus ?? GlobalShouldKillLocustHivesControlStatus.On;
            }
        }

        /// <summary>
        /// The building service is asked again on every access, so each loop works on a fresh
        /// query.
        /// </summary>
        private IEnumerable<IShouldKillLocustHivesBuilding> ShouldKillLocustHivesBuildings =>
            _buildingService.GetBuildingsOfType<IShouldKillLocustHivesBuilding>();
    }

    public static class GlobalShouldKillLocustHivesControlServiceExtensions
    {
        /// <summary>
        /// Each OnChanged becomes the Status read at that moment. StartWith emits the status held
        /// when this method is called.
        /// </summary>
        public static IObservable<GlobalShouldKillLocustHivesControlStatus> OnStatusChangedAsObservable(this
            IGlobalShouldKillLocustHivesControlService service)
        {
            return Observable.FromEvent<GlobalShouldKillLocustHivesControlChangedHandler, GlobalShouldKillLocustHivesControlStatus>(
                    h => () => h(service.Status),
                    h => service.OnChanged += h,
                    h => service.OnChanged -= h)
                .StartWith(service.Status);
        }
    }
}
