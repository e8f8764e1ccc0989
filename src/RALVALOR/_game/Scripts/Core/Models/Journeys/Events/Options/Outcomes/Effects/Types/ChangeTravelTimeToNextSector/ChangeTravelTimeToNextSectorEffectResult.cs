/*
 * Holds a travel-time multiplier change that is added to the journey when applied, saved through
 * its DTO, and shown through ColorizeNegativeIsGood with a "0%" format.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeTravelTimeToNextSector
{
    public class ChangeTravelTimeToNextSectorEffectResult : JourneyEventEffectResult, IJourneyEventEffectResultTextOnly
    {
        private readonly float _change;

        public ChangeTravelTimeToNextSectorEffectResult(float change)
        {
            _change = change;
        }

        public override void Apply()
        {
            // The change is additive, not multiplicative: a multiplier of 1 with a change of -0.2
            // becomes 0.8. Each further Apply adds the change again.
            Journey.TravelTimeToNextSectorMultiplier += _change;
        }

        public override IJourneyEventEffectResultDto ToDto()
        {
            return new ChangeTravelTimeToNextSectorEffectResultDto(_change);
        }

        public string Text => Emoticon.JourneyTravelTimeToNextSector.ToSprite() + "  " +
                              _change.ColorizeNegativeIsGood("0%");

        public override string Description => JourneyEventEffectResultExtensions.ToDescriptionLocaKey(this).Format(
            new { change = _change.ColorizeNegativeIsGood("0%") });
    }
}
