/*
 * Serializable caravan data: an id counter and lists of trade and outpost caravan DTOs,
 * initialised empty rather than null.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Caravan;
using UnityEngine;

namespace RALVALOR.Core.Persistence
{
    [Serializable]
    public class CaravansDto
    {
        [SerializeField]
        public int nextId;

        [SerializeField]
        public List<TradeCaravanDto> tradeCaravans = new();

        [SerializeField]
        public List<OutpostCaravanDto> outpostCaravans = new();
    }
}
