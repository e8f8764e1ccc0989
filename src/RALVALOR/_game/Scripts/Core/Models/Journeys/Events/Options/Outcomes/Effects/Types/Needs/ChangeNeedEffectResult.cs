/*
 * Raises or lowers one need for every explorer registered on the journey, and displays the change
 * with a sign taken from its direction.
 */
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.Needs
{
    public class ChangeNeedEffectResult : JourneyEventEffectResult, IJourneyEventEffectResultTextOnly
    {
        private readonly ChangeNeedType _type;
        private readonly NeedType _needType;
        private readonly int _amount;

        public ChangeNeedEffectResult(ChangeNeedType type, NeedType needType, int amount)
        {
            _type = type;
            _needType = needType;
            _amount = amount;
        }


        public override void Apply()
        {
            // Each registrant gets the same amount; with no registrants, nothing changes.
            foreach (var explorer in Journey.Explorers.Registration.Registrants)
            {
                var need = explorer.Needs.ByType(_needType);

                // Only Satisfy raises the need; any other ChangeNeedType value lowers it.
                if (_type is ChangeNeedType.Satisfy)
                    need.Satisfy(_amount);
                else
                    need.Dissatisfy(_amount);
            }
        }

        public override IJourneyEventEffectResultDto ToDto()
        {
            return new ChangeNeedEffectResultDto(_type, _needType, _amount);
        }

        /// <summary>
        /// The stored amount is unsigned and the sign comes from the type: Satisfy with 10 passes
        /// 10, and any other type passes -10.
        /// </summary>
        public string Text => _needType.LocalizeChange(_type is ChangeNeedType.Satisfy ? _amount : -_amount);

        /// <summary>
        /// The localization format receives the need's name, the signed and colorized amount, and a
        /// satisfy flag that is true only for Satisfy.
        /// </summary>
        public override string Description => JourneyEventEffectResultExtensions.ToDescriptionLocaKey(this)
            .Format(new
            {
                need = _needType.ToNameLocaKey().Localize(),
                amount = (_type is ChangeNeedType.Satisfy ? _amount : -_amount).ColorizeNeedChange(),
                satisfy = _type == ChangeNeedType.Satisfy
            });
    }
}
