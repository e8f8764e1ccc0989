/*
 * Groups the balancing for both caravan kinds, outpost and trade, into one serialized object. Both
 * fields are initialized with new instances, so a freshly constructed object returns non-null
 * values from both getters.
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
    public class CaravansBalancing
    {
        [SerializeField]
        private OutpostCaravanBalancing outpost = new OutpostCaravanBalancing();
        [SerializeField]
        private TradeCaravanBalancing trade = new TradeCaravanBalancing();
        public OutpostCaravanBalancing Outpost => outpost;
        public TradeCaravanBalancing Trade => trade;
    }
}
