/*
 * At startup, subscribes to panic endings and resets tolerance to zero after each one when the
 * balancing modifier enables it.
 */
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Messages.Events.Types.Riots;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Tribe.Tolerance {
	public class ToleranceResetModifierInitializer : IInitializable {
		private readonly Modifiers _modifiers;
		private readonly IToleranceService _toleranceService;
		private readonly IPanicService _panicService;
		

		[Inject]
		public ToleranceResetModifierInitializer(Modifiers modifiers, IToleranceService toleranceService, IPanicService panicService) {
			_modifiers = modifiers;
			_toleranceService = toleranceService;
			_panicService = panicService;
		}

		
		public void Initialize() {
			// The flag is read again at each panic end rather than once when subscribing.
			_panicService.OnPanicEndedAsObservable().Where(_ => _modifiers.Tolerance.PanicSetsBaseToleranceToZero)
				.Subscribe(_ => _toleranceService.Tolerance.Set(0))
				.AddToScene();
		}
	}
}
