/*
 * Grants one journey item, saves it through its DTO, and builds both a long and a short
 * description.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Journeys.Inventory;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.GetJourneyItem
{
    public class GetJourneyItemEffectResult : JourneyEventEffectResult, IJourneyEventEffectResultWithoutLoca
    {
        private static readonly LocaKey ShortDescriptionLocaKey = new LocaKey(TableReferenceId.Journey, "effects.GetJourneyItemEffectResult.description.short");

        public GetJourneyItemEffectResult(JourneyItem item)
        {
            Item = item;
        }

        public JourneyItem Item { get; }

        public override void Apply()
        {
            // Adds one unit to the rewards inventory, not to Journey.Inventory, which is the
            // inventory LoseResourcesEffectResult draws from.
            Journey.RewardsInventory.Add(new JourneyItemInventorySlotIdentifier(Item), 1);
        }

        public override IJourneyEventEffectResultDto ToDto()
        {
            return new GetJourneyItemEffectResultDto(Item);
        }

        /// <summary>
        /// The item's localized name in white, then a blank line, then the item's localized effect
        /// text.
        /// </summary>
        public override string Description => Item.ToNameLocaKey().Localize().ToWhite() + "\n\n" +
                                              Item.LocalizeEffect();

        public override string ShortDescription => ShortDescriptionLocaKey.Format(new { item = Item.ToNameLocaKey().Localize() });
    }
}
