/*
 * Keeps the perk service in line with the current act by removing the previous act's perks and
 * adding the new act's perks on every act switch. Initialize must be called for the subscription
 * to exist; its disposal is tied to AddToScene.
 */
using System;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Acts
{
    public class ActPerkService : IInitializable
    {
        private readonly IActService _actService;
        private readonly IPerkService _perkService;

        public ActPerkService(IActService actService, IPerkService perkService)
        {
            _actService = actService;
            _perkService = perkService;
        }

        public void Initialize()
        {
            _actService
                .OnCurrentActChangedAsObservable()
                .Subscribe(change =>
                {
                    // Only ActService.Tick raises this event; OnLoaded sets CurrentAct without it,
                    // so this handler does not run on load.
                    var (current, previous) = change;

                    // Previous is null on the first switch, so nothing is removed then; removing
                    // before adding keeps a perk shared by both acts present.
                    previous?.Definition.Perks.ForEach(_perkService.RemoveAll);
                    current.Definition.Perks.ForEach(_perkService.Add);
                })
                .AddToScene();
        }
    }
}
