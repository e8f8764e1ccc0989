/*
 * Keeps the perk in line with the stay-out-of-water status. On each status change whose mode gives
 * ActivatePerk true, it adds one perk of the service's type when the status is Active and
 * otherwise removes every perk of that type. Restore changes are ignored, so a loaded Active
 * status adds no perk through this path.
 */
using System;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.StayOutOfWater;

public class StayOutOfPerkInitializer : IInitializable
{
    private readonly IStayOutOfWaterService _stayOutOfWaterService;
    private readonly IPerkService _perkService;

    [Inject]
    public StayOutOfPerkInitializer(
        IStayOutOfWaterService stayOutOfWaterService,
        IPerkService perkService
    )
    {
        _stayOutOfWaterService = stayOutOfWaterService;
        _perkService = perkService;
    }

    public void Initialize()
    {
        StayOutOfWaterServiceExtensions
            .OnStayOutOfWaterStatusChangedAsObservable(_stayOutOfWaterService)
            .Subscribe(tuple =>
            {
                var (status, mode) = tuple;
                if (!mode.ActivatePerk())
                {
                    return;
                }

                if (status == StayOutOfWaterStatus.Active)
                {
                    _perkService.Add(_stayOutOfWaterService.PerkType);
                }
                else
                {
                    // RemoveAll clears every copy, so an earlier extra Add leaves nothing behind.
                    _perkService.RemoveAll(_stayOutOfWaterService.PerkType);
                }
            })
            .AddToScene();
    }
}
