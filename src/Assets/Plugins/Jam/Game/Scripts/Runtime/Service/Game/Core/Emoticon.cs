/*
 * Numbers the emoticons for resources, needs, interaction results, discontent, fear, agents dying
 * or joining, journey travel time and faith factions, from 0 to 26.
 */
namespace RALVALOR.Core
{
    public enum Emoticon
    {
        ResourcesFood = 0,
        ResourcesWood = 1,
        ResourcesStone = 2,
        ResourcesGreenMedicine = 3,
        ResourcesRedMedicine = 4,
        ResourcesYellowMedicine = 5,
        ResourcesInfluence = 6,
        ResourcesResearchPoints = 7,
        ResourcesCopperOre = 8,
        ResourcesCopper = 9,
        ResourcesRelic = 10,
        NeedFood = 11,
        NeedSleep = 12,
        NeedSocial = 13,
        NeedSpiritual = 14,
        InteractionResultPositive = 15,
        InteractionResultNeutral = 16,
        InteractionResultNegative = 17,
        Discontent = 18,
        Fear = 19,
        AgentDied = 20,
        AgentJoined = 21,
        JourneyTravelTimeToNextSector = 22,
        /// <summary>
        /// Unknown holds 23, between the journey and faction entries; every value is explicit, so
        /// its place in the list does not change any number.
        /// </summary>
        Unknown = 23,
        FactionsRedFaith = 24,
        FactionsGreenFaith = 25,
        FactionsYellowFaith = 26,
    }
}
