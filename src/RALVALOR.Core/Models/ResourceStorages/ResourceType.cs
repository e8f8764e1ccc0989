/*
 * Lists resource kinds with explicit values that skip 7, 14 to 19 and 25. A new member needs an
 * unused number, because int casts go by these values; no member is 0.
 */
namespace RALVALOR.Core.Models.ResourceStorages
{
    public enum ResourceType
    {
        Wood = 1,
        Stone = 2,
        Food = 3,
        LogOfWood = 4,
        Crop = 5,
        Meat = 6,
        GreenMedicine = 8,
        YellowMedicine = 9, 
        RedMedicine = 10, 
        Toad = 11,  
        Mushroom = 12,      
        Poppy = 13,
        Influence = 20,
        ResearchPoints = 21,
        RedSpiritualPoints = 22,
        YellowSpiritualPoints = 23,
        GreenSpiritualPoints = 24,
        CopperOre = 26,
        Copper = 27,
        Relic = 28,
    }
}
