/*
 * Grants an amount of one resource type to the journey's rewards inventory and describes the grant
 * in two forms.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Journeys.Inventory;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.GetResources
{
    public class GetResourcesEffectResult : JourneyEventEffectResult, IJourneyEventEffectResultWithoutLoca,IJourneyEventEffectResultTextOnly
    {
        private readonly ResourceType _type;
        private readonly int _amount;

        public GetResourcesEffectResult(ResourceType type, int amount)
        {
            _type = type;
            _amount = amount;
        }

        public override void Apply()
        {
            // The whole _amount is added in one call, into the slot found by resource type.
            Journey.RewardsInventory.Add(new JourneyResourceInventorySlotIdentifier(_type), _amount);
        }

        public override IJourneyEventEffectResultDto ToDto()
        {
            return new GetResourcesEffectResultDto(_type, _amount);
        }

        /// <summary>
        /// Text uses the resource type's own colorized form, while Description joins the localized
        /// name, a colon and the colorized amount, for example name: 5.
        /// </summary>
        public string Text => _type.LocalizeColorized(_amount);

        public override string Description =>
            _type.ToNameLocaKey().Localize() + ": " + _amount.Colorize();
    }
}
