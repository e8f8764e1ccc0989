/*
 * Binds an IModifierJourneyEventEffectResult to one JourneyModifiers instance so it can serve as
 * an IModifiable without callers passing the modifiers each time; both members forward to the
 * wrapped result with the stored modifiers.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Journeys;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects
{
    public class LocalizableIModifierJourneyEventEffectResult : IModifiable
    {
        private readonly IModifierJourneyEventEffectResult _result;
        private readonly JourneyModifiers _modifiers;

        public LocalizableIModifierJourneyEventEffectResult(IModifierJourneyEventEffectResult result,
            JourneyModifiers modifiers)
        {
            _result = result;
            _modifiers = modifiers;
        }

        public IEnumerable<IModifications> Modifications => _result.GetModifications(_modifiers);
        public void ApplyModification() => _result.ApplyModification(_modifiers);
    }
}
