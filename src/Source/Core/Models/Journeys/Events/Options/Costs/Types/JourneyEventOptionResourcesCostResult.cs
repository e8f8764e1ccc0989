/*
 * Deducts a fixed amount of one resource from the journey inventory, but never more than is held:
 * a cost of 5 with 3 in stock removes 3.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Journeys.Inventory;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Costs.Types
{
    public class JourneyEventOptionResourcesCostResult : JourneyEventOptionCostResult, IJourneyEventOptionCostResultWithoutLoca, IJourneyEventOptionCostResultTextOnly
    {
        private readonly ResourceType _type;
        private readonly int _amount;

        public JourneyEventOptionResourcesCostResult(ResourceType type, int amount)
        {
            _type = type;
            _amount = amount;
        }

        public override void Apply()
        {
            var identifier = new JourneyResourceInventorySlotIdentifier(_type);

            Journey.Inventory.Remove(identifier, Mathf.Min(_amount, Journey.Inventory.Amount(identifier)));
        }

        /// <summary>
        /// Both texts show the cost as negative, so an amount of 5 appears as -5.
        /// </summary>
        public string Text => _type.LocalizeColorized(-_amount, "0");

        /// <summary>
        /// Built from the resource name rather than a loca key, which is why the class is marked
        /// IJourneyEventOptionCostResultWithoutLoca and left out of AllDescriptionLocaKeys.
        /// </summary>
        public override string Description => _type.ToNameLocaKey().Localize() + ": " + (-_amount).Colorize();

        public override IJourneyEventOptionCostResultDto ToDto() => new JourneyEventOptionResourcesCostResultDto(_type, _amount);
    }
}
