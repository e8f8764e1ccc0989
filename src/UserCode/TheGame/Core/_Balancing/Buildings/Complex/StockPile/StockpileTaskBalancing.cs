/*
 * Declares an empty stockpile task balancing and task modifiers bound to BuildingType.Stockpile
 * through the TaskModifiers constructor.
 */
namespace RALVALOR.Core.Balancings.Buildings.StockPile
{
    [System.Serializable]
    public class StockpileTaskBalancing
    {
        
    }

    [System.Serializable]
    public class StockpileTaskModifiers : TaskModifiers
    {
        public StockpileTaskModifiers() : base(Models.Buildings.BuildingType.Stockpile){}
    }
}
