/*
 * Resets base stability to zero whenever a panic ends, but only if the stability modifier flag is
 * set at that moment. The subscription lives as long as the scene.
 */
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Messages.Events.Types.Riots;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Tribe.Stability
{
    public class StabilityResetModifierInitializer : IInitializable
    {
        private readonly Modifiers _modifiers;
        private readonly IStabilityService _stabilityService;
        private readonly IPanicService _panicService;

        [Inject]
        public StabilityResetModifierInitializer(Modifiers modifiers, IStabilityService stabilityService, IPanicService panicService)
        {
            _modifiers = modifiers;
            _stabilityService = stabilityService;
            _panicService = panicService;
        }

        public void Initialize()
        {
            _panicService.OnPanicEndedAsObservable()
                .Where(_ => _modifiers.Stability.PanicSetsBaseStabilityToZero)
                .Subscribe(_ => _stabilityService.Stability.Set(0))
                .AddToScene();
        }
    }
}
