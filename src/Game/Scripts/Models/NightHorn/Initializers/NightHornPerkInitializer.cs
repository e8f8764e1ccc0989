/*
 * Keeps the night horn perk in step with the horn's status. On a status change whose mode grants
 * perks, it adds the perk on activation and removes all instances of that perk type otherwise.
 */
using System;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Models.NightHorn
{
	public class NightHornPerkInitializer : IInitializable
	{
		private readonly INightHornService _nightHornService;
		private readonly IPerkService _perkService;

		[Inject]
		public NightHornPerkInitializer(
			INightHornService nightHornService,
			IPerkService perkService
		)
		{
			_nightHornService = nightHornService;
			_perkService = perkService;
		}

		public void Initialize()
		{
			_nightHornService.OnNightHornStatusChangedAsObservable()
				.Subscribe(tuple =>
				{
					var (status, mode) = tuple;

					// Restore mode returns false here, so a status loaded from a save adds or
					// removes no perk.
					if (!mode.ActivatePerk())
						return;

					if (status == NightHornStatus.Active)
						_perkService.Add(_nightHornService.PerkType);
					else
						_perkService.RemoveAll(_nightHornService.PerkType);
				})
				.AddToScene();
		}
	}
}
