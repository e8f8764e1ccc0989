/*
 * Identifies an inventory slot by its journey item. It supplies the item's icon class and a
 * description made of the localized name in white, a blank line, then the localized effect.
 * Equality and hash use only the item, so two identifiers for the same item match.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Util;


namespace RALVALOR.Core.Models.Journeys.Inventory {

    public class JourneyItemInventorySlotIdentifier : IJourneyInventorySlotIdentifier {

        public JourneyItemInventorySlotIdentifier(JourneyItem item) {
            Item = item;
        }

        public JourneyItem Item { get; }

        public string IconClass => Item.ToIconClass();

        public string Description => Item.ToNameLocaKey().Localize().ToWhite() + "\n\n" + Item.LocalizeEffect();

		
        private bool Equals(JourneyItemInventorySlotIdentifier other) {
            return Item == other.Item;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // this one.
            return obj.GetType() == GetType() && Equals((JourneyItemInventorySlotIdentifier)obj);
        }

        public override int GetHashCode() {
            // The hash is the item's integer value, consistent with equality on Item.
            return (int)Item;
        }

    }

}
