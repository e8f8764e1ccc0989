/*
 * Effect result that works on JourneyModifiers, either applying its modification to them or
 * listing the IModifications for them.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Journeys;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects
{
    public interface IModifierJourneyEventEffectResult : IJourneyEventEffectResultWithoutLoca
    {
        void ApplyModification(JourneyModifiers modifiers);
        IEnumerable<IModifications> GetModifications(JourneyModifiers modifiers);
    }
}
