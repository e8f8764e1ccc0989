/*
 * The shared caravan modifiers, fixed to CaravanType.Trade by the parameterless constructor.
 */
using System;
using RALVALOR.Core.Models.Caravan;

namespace RALVALOR.Core.Balancings.Caravans.Trade
{
    [Serializable]
    public class TradeCaravanModifiers : CaravanModifiers
    {
        public TradeCaravanModifiers()
            : base(CaravanType.Trade)
        {
        }
    }
}
