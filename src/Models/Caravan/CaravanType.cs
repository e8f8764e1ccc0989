/*
 * Builds the localization key for a caravan type's name in the Tribe table, e.g. CaravanType.Trade
 * gives caravanTypes.Trade.name.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Caravan
{
    public static class CaravanTypeExtensions
    {
        public static LocaKey ToNameLocaKey(this CaravanType caravanType)
        {
            return new LocaKey(TableReferenceId.Tribe, $"caravanTypes.{caravanType}.name");
        }
    }
}
