/*
 * Applies a rolled discontent change to the journey modifiers, recorded against the event id and
 * the journey id. GetModifications names the discontent modifications as the one collection it
 * touches. Text pairs the discontent emoticon with the amount, coloured so that a negative value
 * reads as good.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Journeys;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeDiscontent
{
    public class ChangeDiscontentEffectResult : ModifierJourneyEventEffectResult, IJourneyEventEffectResultTextOnly
    {
        private readonly int _amount;

        public ChangeDiscontentEffectResult(int amount)
        {
            _amount = amount;
        }

        public override void ApplyModification(JourneyModifiers modifiers)
        {
            // Reads Event.Id and Journey.Id, so both must be set before applying; the lambda
            // returns the fixed rolled amount.
            modifiers.DiscontentModifications.AddJourney(Event.Id, () => _amount, Journey.Id);
        }

        public override IEnumerable<IModifications> GetModifications(JourneyModifiers modifiers)
        {
            yield return modifiers.DiscontentModifications;
        }

        public override IJourneyEventEffectResultDto ToDto() => new ChangeDiscontentEffectResultDto(_amount);

        public override string Text => $"{Emoticon.Discontent.ToSprite()} {_amount.ColorizeNegativeIsGood("0")}";

        public override string Description => this.LocalizeEffect();
    }
}
