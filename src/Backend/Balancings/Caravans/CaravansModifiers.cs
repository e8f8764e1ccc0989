/*
 * Holds one modifier set per caravan kind. Each field initializer calls a parameterless
 * constructor that passes the matching CaravanType on to CaravanModifiers, so the trade and
 * outpost sets register their modifications under different types.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Balancings.Caravans.Outpost;
using RALVALOR.Core.Balancings.Caravans.Trade;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Caravans
{
    [Serializable]
    public class CaravansModifiers
    {
        [SerializeField]
        private TradeCaravanModifiers tradeCaravanModifiers = new TradeCaravanModifiers();
        [SerializeField]
        private OutpostCaravanModifiers outpostCaravanModifiers = new OutpostCaravanModifiers();

        public TradeCaravanModifiers TradeCaravanModifiers => tradeCaravanModifiers;
        public OutpostCaravanModifiers OutpostCaravanModifiers => outpostCaravanModifiers;
    }
}
