/*
 * Subscribes at initialization to the death service's death stream and keeps only the death type
 * from each event. Types whose AppliesPerk returns false are dropped, and each remaining death
 * adds the perk from GetPerkType to the perk service once. The subscription is handed to
 * AddToScene.
 */
using System;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Death
{
	public class DeathPerksInitializer : IInitializable
	{
		private readonly IDeathService _deathService;
		private readonly IPerkService _perkService;

		[Inject]
		public DeathPerksInitializer(IPerkService perkService, IDeathService deathService)
		{
			_perkService = perkService;
			_deathService = deathService;
		}

		public void Initialize()
		{
			_deathService.OnDeathAppearedAsObservable()
			             .Select(tuple => tuple.Item1)
			             .Where(deathType => deathType.AppliesPerk())
			             .Subscribe(deathType => { _perkService.Add(deathType.GetPerkType()); })
			             .AddToScene();
		}
	}
}
