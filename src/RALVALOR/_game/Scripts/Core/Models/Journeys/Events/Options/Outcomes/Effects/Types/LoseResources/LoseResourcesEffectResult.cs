/*
 * Takes an amount of one resource from the journey's inventory, clamped to what the inventory
 * holds, and shows the loss as a negative number.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Journeys.Inventory;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.LoseResources
{
    public class LoseResourcesEffectResult : JourneyEventEffectResult, IJourneyEventEffectResultWithoutLoca,IJourneyEventEffectResultTextOnly
    {
        private readonly ResourceType _type;
        private readonly int _amount;

        public LoseResourcesEffectResult(ResourceType type, int amount)
        {
            _type = type;
            _amount = amount;

            
        }

        public override void Apply()
        {
            var identifier = new JourneyResourceInventorySlotIdentifier(_type);
            // Removes the smaller of _amount and the held amount, so it never asks for more than
            // exists: with 5 to lose and 3 held, 3 are removed.
            Journey.Inventory.Remove(identifier, Mathf.Min(_amount,Journey.Inventory.Amount(identifier)));
        }

        public override IJourneyEventEffectResultDto ToDto()
        {
            return new LoseResourcesEffectResultDto(_type, _amount);
        }

        /// <summary>
        /// Text and Description show the rolled amount, not the clamped one, so the example above
        /// shows -5.
        /// </summary>
        public string Text => _type.LocalizeColorized(-_amount);

        public override string Description =>
            _type.ToNameLocaKey().Localize() + ": " + (-_amount).Colorize();
    }

}
