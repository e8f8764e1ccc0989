/*
 * Pairs the stockpile's balancing data with its modifiers, and each wraps a task object. The task
 * balancing holds no values, while the task modifiers carry the shared task modification sets for
 * BuildingType.Stockpile.
 */
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.StockPile
{
    [System.Serializable]
    public class StockpileBalancing : BuildingBalancing
    {
        public StockpileTaskBalancing Task => task;

        [SerializeField]
        private StockpileTaskBalancing task = new StockpileTaskBalancing();
    }

    [System.Serializable]
    public class StockpileModifiers : BuildingModifiers
    {
        public StockpileTaskModifiers Task => task;

        [SerializeField]
        private StockpileTaskModifiers task = new StockpileTaskModifiers();

        public StockpileModifiers() : base(Models.Buildings.BuildingType.Stockpile) { }
    }
}
