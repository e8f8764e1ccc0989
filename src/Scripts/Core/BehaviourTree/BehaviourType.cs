namespace RALVALOR.Core.BehaviourTree
{
    /// <summary>
    /// Each BehaviourType represents a different behaviour an agent should perform
    /// </summary>
    public enum BehaviourType
    {
        None = 0, //default - at the start or when we want to be able to interrupt
        Idle = 1,

        //ACTIVITIES
        Eat = 10,
        Sleep = 11,
        AttendRitual = 12,
        CropFarm = 20,
        ExplorerPlatform = 21,
        Granary = 22,
        GreenMedicineFarm = 23,
        HuntersHall_HuntingAnimals = 24,
        HuntersHall_KillLocustHives = 36,
        LumberCamp = 25,
        RedMedicineFarm = 26,
        SpiritLodge = 27,
        Stockpile = 28,
        StonePit = 29,
        Tinkery = 30,
        TradePost = 32,
        YellowMedicineFarm = 31,
        CopperOreMine = 33,
        CopperFurnace = 34,
        Excavation = 35,
        ShepherdsGateway = 37,
        //END ACTIVITIES

        //DISCONTENT
        RunningAway = 100,
        
        Panicking = 101,
        
        Rioting = 102,
        
        InShock = 103,
        
        RetreatToLight = 104,
        
        FollowingCaravan = 105,
        
        GettingOutOfWater = 106,
        
        Arguing = 107,

        Brawling = 108,

        Journey = 109,
        
        BeingWeird = 110,
        
        BuildMonument = 111,
        
        DeliverRelic = 112,
        
        BuildAltar = 113,

        Sacrificing = 114,

        BeingSacrificed = 115,

        AttendEclipseRitual = 116
        //END DISCONTENT
    }
}
