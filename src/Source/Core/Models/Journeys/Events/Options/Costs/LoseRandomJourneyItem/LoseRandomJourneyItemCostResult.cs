/*
 * Takes one journey item out of the journey inventory as the price of an option. The item is
 * either handed in, when rebuilt from its DTO, or picked at random from the inventory's
 * journey-item slots the first time Item is read. It is then cached, so Apply, ToDto and
 * Description all name the same item.
 */
using System.Linq;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Journeys.Inventory;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Costs.LoseRandomJourneyItem
{
    public class LoseRandomJourneyItemCostResult : JourneyEventOptionCostResult
    {
        private JourneyItem? _item;

        public LoseRandomJourneyItemCostResult()
        {
        }

        public LoseRandomJourneyItemCostResult(JourneyItem item)
        {
            _item = item;
        }

        /// <summary>
        /// When no item was given, Journey must be set before this first read.
        /// </summary>
        public JourneyItem Item => _item ??= Journey.Inventory.Slots.OfType<JourneyItemInventorySlot>().TakeRandomOne().Item;

        public override void Apply()
        {
            Journey.Inventory.Remove(new JourneyItemInventorySlotIdentifier(Item), 1);
        }

        public override IJourneyEventOptionCostResultDto ToDto()
        {
            return new LoseRandomJourneyItemCostResultDto(Item);
        }

        public override string Description => this.ToDescriptionLocaKey().Format(new { item = Item.ToNameLocaKey().Localize() });
    }
}
