/*
 * At startup, this subscribes to the sun's time-of-day changes and switches the night horn off in
 * Auto mode when dawn arrives. It does so only while automation is disabled and the sun gives some
 * light.
 */
using System;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.NightHorn
{
	public class NightHornAutoDeactivateInitializer : IInitializable
	{
		private readonly INightHornService _nightHornService;
		private readonly INightHornAutomationService _nightHornAutomationService;
		private readonly ISunlightService _sunlightService;

		[Inject]
		public NightHornAutoDeactivateInitializer(
			INightHornService nightHornService,
			INightHornAutomationService nightHornAutomationService,
			ISunlightService sunlightService
		)
		{
			_nightHornService = nightHornService;
			_nightHornAutomationService = nightHornAutomationService;
			_sunlightService = sunlightService;
		}

		public void Initialize()
		{
			// When automation is enabled, its own end-hour tick handles deactivation instead.
			// NightHornService.Deactivate returns early if the horn is already inactive, so a dawn
			// event then raises nothing.
			_sunlightService.OnTimeOfDayChangedAsObservable()
				.Where(timeOfDay =>
					!_nightHornAutomationService.Enabled &&
					timeOfDay == TimeOfDay.Dawn &&
					_sunlightService.LightIntensity > 0
				)
				.Subscribe(_ => _nightHornService.Deactivate(NightHornMode.Auto))
				.AddToScene();
		}
	}
}
