/*
 * Reacts to tribe panic in two ways. When the panic value reaches its maximum, it asks the event
 * service for a random panic event and sets the value to its minimum only if one was shown. It
 * also follows the PanickingPerk state: panic counts as active while the perk is on. When the perk
 * turns off after being on, PanicEnded may add the PanicEndEffects perk and then raises
 * OnPanicEnded. Zenject calls Initialize through IInitializable, and both subscriptions are tied
 * to the scene through AddToScene.
 */
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Panic;
using RALVALOR.Core.Models.ChangingValue;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.Tribe.Panic;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Messages.Events.Types.Riots {
    public class PanicService : IPanicService, IInitializable {
        private readonly IEventService _eventService;
        private readonly ITribePanicService _tribePanicService;
        private readonly IPerkService _perkService;
        private readonly PanicModifiers _modifiers;
        /// <summary>
        /// Starts false, so a perk-off notification that arrives before any perk-on notification
        /// does nothing.
        /// </summary>
        private bool _isPanicActive;
        
        public event PanicEndedHandler? OnPanicEnded;

        [Inject]
        public PanicService(
            IEventService eventService,
            ITribePanicService tribePanicService,
            IPerkService perkService,
            Modifiers modifiers
        ) {
            _eventService = eventService;
            _tribePanicService = tribePanicService;
            _perkService = perkService;
            _modifiers = modifiers.Panic;
        }

        public void Initialize() {
            _tribePanicService.Panic.Value.OnMaximumReachedAsObservable()
                .Subscribe(value => {
                    if (_eventService.ShowRandomPanicEvent()) {
                        value.SetValueToMin(false);
                    }
                })
                .AddToScene();

            _perkService.OnStateChangedAsObservable(PerkType.PanickingPerk)
                .Subscribe(panicPerkActive => {
                    // Handles the on-to-off transition; PanicEnded runs before the flag is
                    // cleared.
                    if (_isPanicActive && !panicPerkActive) {
                        PanicEnded();
                        _isPanicActive = false;
                    }
                    
                    // Handles the off-to-on transition; repeated on notifications leave the flag
                    // unchanged.
                    if (!_isPanicActive & panicPerkActive) {
                        _isPanicActive = true;
                    }
                })
                .AddToScene();
        }

        private void PanicEnded() {
            // The end-effects perk depends on the modifier, but OnPanicEnded is raised either way.
            if (_modifiers.AppliesEffectsOnEnd) {
                ApplyEffectPerk();
            }
            
            OnPanicEnded?.Invoke();
        }

        private void ApplyEffectPerk() {
            _perkService.Add(PerkType.PanicEndEffects);
        }
    }
}
