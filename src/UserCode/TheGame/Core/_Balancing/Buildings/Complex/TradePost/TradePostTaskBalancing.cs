/*
 * Declares the TradePost task balancing type, which has no fields, and task modifiers bound to the
 * TradePost building type.
 */
namespace RALVALOR.Core.Balancings.Buildings.TradePost
{
    [System.Serializable]
    public class TradePostTaskBalancing
    {
        
    }

    [System.Serializable]
    public class TradePostTaskModifiers : TaskModifiers
    {
        public TradePostTaskModifiers() : base(Models.Buildings.BuildingType.TradePost){}
    }
}
