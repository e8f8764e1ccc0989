/*
 * Trade caravans use only the shared caravan balancing fields and add none.
 */
using System;
using RALVALOR.Core.Balancings.Light;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Caravans.Trade
{
    [Serializable]
    public class TradeCaravanBalancing : CaravanBalancing
    {
    }
}
