/*
 * Identifies a resource slot by its ResourceType and gives the type's icon class and an empty
 * description. Equality needs the exact same runtime type and the same ResourceType, and the hash
 * is the type's integer value, so identifiers for one resource collide in hashed collections as
 * intended.
 */
using RALVALOR.Core.Models.ResourceStorages;


namespace RALVALOR.Core.Models.Journeys.Inventory {

    public class JourneyResourceInventorySlotIdentifier : IJourneyInventorySlotIdentifier {

        public JourneyResourceInventorySlotIdentifier(ResourceType type) {
            Type = type;
        }

        public ResourceType Type { get; }

        public string IconClass => Type.ToIconClass();

        public string Description => string.Empty;


        private bool Equals(JourneyResourceInventorySlotIdentifier other) {
            return Type == other.Type;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            // The exact type check keeps a derived identifier from matching even with the same
            // ResourceType.
            return obj.GetType() == GetType() && Equals((JourneyResourceInventorySlotIdentifier)obj);
        }

        public override int GetHashCode() {
            return (int)Type;
        }

    }

}
