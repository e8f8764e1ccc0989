/*
 * Applies a signed fear change by adding it to the journey's fear modifications, and saves and
 * displays that same amount.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Journeys;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeFear
{
    public class ChangeFearEffectResult : ModifierJourneyEventEffectResult
    {
        private readonly int _amount;

        public ChangeFearEffectResult(int amount)
        {
            _amount = amount;
        }

        public override void ApplyModification(JourneyModifiers modifiers)
        {
            // The entry is keyed by this event's id and the journey's id, and its value is the
            // fixed _amount, for example -3 for a fear drop of 3.
            modifiers.FearModifications.AddJourney(Event.Id, () => _amount, Journey.Id);
        }

        public override IEnumerable<IModifications> GetModifications(JourneyModifiers modifiers)
        {
            // FearModifications is the only set reported as touched.
            yield return modifiers.FearModifications;
        }

        public override IJourneyEventEffectResultDto ToDto()
        {
            return new ChangeFearEffectResultDto(_amount);
        }

        public override string Text => Emoticon.Fear.ToSprite() + "  " + _amount.ColorizeNegativeIsGood();

        public override string Description => this.LocalizeEffect();
    }
}
