/*
 * Builds the Trade-table localization key for a status's action text, named after the enum value.
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.TradeRoutes
{
    public static class TradeRouteStatusExtensions
    {
        public static LocaKey ToActionLocaKey(this TradeRouteStatus status)
        {
            return new LocaKey(TableReferenceId.Trade, $"tradeRouteStatus.{status}.action");
        }
    }
}
