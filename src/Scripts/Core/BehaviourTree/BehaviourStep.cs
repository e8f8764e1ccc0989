/*
 * Numbers every step an agent's behaviour can be in, and each name gives the behaviour first and
 * the phase second. Every value is set by hand and grouped into ranges: activities from 1, needs
 * from 500, discontent from 1000, idling from 1500, caravans from 3000, and further behaviours
 * from 3200. Within a range each behaviour takes its own block, ten wide below 3000 and a hundred
 * wide from there. A new step therefore belongs on an unused number inside its behaviour's block.
 */
namespace RALVALOR.Core.BehaviourTree
{
    /// <summary>
    /// Each BehaviourStep represents a different level of interruptability. In order to leave a behaviour
    ///  in which the step is higher you need to wait for the various nodes that belong to that specific step to finish
    /// </summary>
    public enum BehaviourStep
    {
        None = 0, //default - at the start or when we want to be able to interrupt
        //ACTIVITIES
        CropFarm_DeliveringFood = 1,
        /// <summary>
        /// CropFarm uses 1 to 4 and shares the first ten-value block with None at 0, so values 5 to
        /// 9 are still free for further crop-farm steps.
        /// </summary>
        CropFarm_DeliveringFoodToAccount = 2,
        CropFarm_DeliveringCrops = 3,
        CropFarm_HarvestingCrops = 4,

        /// <summary>
        /// Explorer steps take 10 to 14 in declaration order, and that numbering implies no order
        /// of phases.
        /// </summary>
        ExplorerPlatform_GoingTowardsUnexploredSector = 10,
        ExplorerPlatform_ExploringSector = 11,
        ExplorerPlatform_NoUnexploredSectors = 12,
        ExplorerPlatform_ReturningToPlatform = 13,
        ExplorerPlatform_PreparingToExplore = 14,

        Granary_CollectingFood = 20,

        Stockpile_CollectingMaterials = 30,

        /// <summary>
        /// Hunters Hall steps start at 41, so 40 is unused, and the locust-hive steps at 47 and 48
        /// sit in the same block as the hunting steps.
        /// </summary>
        HuntersHall_DeliveringFood = 41,
        HuntersHall_DeliveringFoodToAccount = 42,
        HuntersHall_DeliveringMeat = 43,
        HuntersHall_ProducingFood = 44,
        HuntersHall_Hunting = 45,
        HuntersHall_CuttingUpAnimal = 46,
        HuntersHall_GoingAfterLocustHives = 47,
        HuntersHall_KillingLocustHives = 48,

        GreenMedicineFarm_DeliveringGreenMedicine = 50,
        GreenMedicineFarm_DeliveringGreenMedicineToAccount = 51,
        GreenMedicineFarm_ProducingGreenMedicine = 52,
        GreenMedicineFarm_DeliveringToads = 53,
        GreenMedicineFarm_HarvestingToads = 54,

        RedMedicineFarm_DeliveringRedMedicine = 60,
        RedMedicineFarm_DeliveringRedMedicineToAccount = 61,
        RedMedicineFarm_ProducingRedMedicine = 62,
        RedMedicineFarm_DeliveringPoppies = 63,
        RedMedicineFarm_HarvestingPoppies = 64,

        YellowMedicineFarm_DeliveringYellowMedicine = 70,
        YellowMedicineFarm_DeliveringYellowMedicineToAccount = 71,
        YellowMedicineFarm_ProducingYellowMedicine = 72,
        YellowMedicineFarm_DeliveringMushrooms = 73,
        YellowMedicineFarm_HarvestingMushrooms = 74,

        LumberCamp_DeliveringWood = 80,
        LumberCamp_DeliveringWoodToAccount = 81,
        LumberCamp_DeliveringLogOfWood = 82,
        LumberCamp_SawingLogOfWood = 83,
        LumberCamp_ChoppingTree = 84,

        SpiritLodge_CollectingMedicine = 90,
        SpiritLodge_CallingTheTribe = 91,
        SpiritLodge_ConductingRitual = 92,
        SpiritLodge_GoingToSpiritLodge = 93,
        SpiritLodge_WaitingToStartRitual = 94,

        /// <summary>
        /// StonePit's block, 100 to 105, holds both stone and copper-ore steps and is separate from
        /// the CopperOreMine block at 130.
        /// </summary>
        StonePit_DeliveringStone = 100,
        StonePit_DeliveringStoneToAccount = 101,
        StonePit_MiningStone = 102,
        StonePit_MiningCopperOre = 103,
        StonePit_DeliveringCopperOre = 104,
        StonePit_DeliveringCopperOreToAccount = 105,

        /// <summary>
        /// Tinkery is followed by CopperOreMine at 130, so no activity here uses the 120 block.
        /// </summary>
        Tinkery_Tinkering = 110,

        CopperOreMine_DeliveringOre = 130,
        CopperOreMine_DeliveringOreToAccount = 131,
        CopperOreMine_MiningOre = 132,

        CopperFurnace_DeliveringCopper = 140,
        CopperFurnace_DeliveringCopperToAccount = 141,
        CopperFurnace_SupplyingCopperOre = 142,
        CopperFurnace_SupplyingWood = 143,

        Excavation_GoingToExcavation = 150,
        Excavation_Digging = 151,
        Excavation_DeliveringMedicine = 152,
        Excavation_DeliveringCopper = 153,

        TradePost_Trading = 160,
        TradePost_PreparingToLeave = 161,
        TradePost_GoingToTradePost = 162,
        TradePost_EndingTheCurrentCycle = 163,

        ShepherdsGateway_GoingToTheShepherd = 170,
        ShepherdsGateway_WaitingToGoToTheShepherd = 171,
        ShepherdsGateway_GoingToBuilding = 172,
        //END ACTIVITIES

        //NEEDS
        AttendRitual_JoiningRitual = 500,
        /// <summary>
        /// The needs range starts at 500 with AttendRitual; Eating and TentSleeping follow at 510
        /// and 520.
        /// </summary>
        AttendRitual_CelebratingRitual = 501,
        AttendRitual_EndingRitual = 502,

        Eating_Eating = 510,

        TentSleeping_GoingToBed = 520,
        TentSleeping_Sleeping = 521,
        TentSleeping_DoneSleeping = 522,

        //END NEEDS

        //DISCONTENT
        RetreatToLight_RetreatingToLight = 1000,
        /// <summary>
        /// Discontent steps begin at 1000 with RetreatToLight and go up by ten per behaviour
        /// through 1080.
        /// </summary>
        RetreatToLight_WaitingForFireToLightUp = 1001,

        Rioting_Rioting = 1010,

        Panicking_BeingScared = 1020,

        InShock_BeingInShock = 1030,

        RunningAway_RunningAway = 1040,

        GetOutOfWater_GoingOutOfWater = 1050,

        Arguing_Arguing = 1060,

        Brawling_Brawling = 1070,
        Brawling_Running = 1071,

        /// <summary>
        /// The eclipse-ritual steps have the same three phases as AttendRitual, but they sit in the
        /// discontent range at 1080 and not in the needs range at 500.
        /// </summary>
        AttendEclipseRitual_JoiningEclipseRitual = 1080,
        AttendEclipseRitual_CelebratingEclipseRitual = 1081,
        AttendEclipseRitual_EndingEclipseRitual = 1082,

        //END DISCONTENT

        //IDLING
        Idling_GoingToTheFire = 1500,
        /// <summary>
        /// Idling steps fill 1500 to 1506; the follow-caravan blocks below jump to 2000 and 2010
        /// but still come before the END IDLING marker.
        /// </summary>
        Idling_GoingToBeacon = 1501,
        Idling_GoingToOutpostFire = 1502,
        Idling_SittingAtTheFire = 1503,
        Idling_SittingAtTheBeacon = 1504,
        Idling_SittingAtOutpostFire = 1505,
        Idling_CantFindAFire = 1506,

        FollowTradeCaravan_GoingToCaravan = 2000,
        FollowTradeCaravan_WaitingForCaravanToLeave = 2001,
        FollowTradeCaravan_FollowingCaravan = 2002,
        FollowTradeCaravan_WaitingAtOutpost = 2003,

        FollowOutpostCaravan_GoingToCaravan = 2010,
        FollowOutpostCaravan_WaitingForCaravanToLeave = 2011,
        FollowOutpostCaravan_FollowingCaravan = 2012,
        FollowOutpostCaravan_WaitingAtOutpost = 2013,
        //END IDLING

        //CARAVAN
        TradeCaravan_WaitingForTradeCycleToStart = 3000,
        /// <summary>
        /// Caravan steps use hundred-wide blocks: TradeCaravan at 3000 and OutpostCaravan at 3100.
        /// </summary>
        TradeCaravan_PreparingForOutboundRoute = 3001,
        TradeCaravan_TradingOnOutboundRoute = 3002,
        TradeCaravan_TradingOnInboundRoute = 3003,
        TradeCaravan_WaitingForPassengers = 3004,
        TradeCaravan_ReturningToTheCamp = 3006,

        OutpostCaravan_WaitingForAgents = 3100,
        OutpostCaravan_TravellingToTheOutpost = 3101,
        OutpostCaravan_ArrivedAtTheOutpost = 3102,
        OutpostCaravan_WaitingForFire = 3103,
        OutpostCaravan_GoingToFire = 3104,
        OutpostCaravan_ReturningToTheCamp = 3106,
        //END CARAVAN
        
        Journey_Exploring = 3200,
        /// <summary>
        /// Steps from 3200 onward, starting with Journey, come after the END CARAVAN marker and
        /// keep hundred-wide blocks, one per behaviour, up to DeliverRelic at 3800.
        /// </summary>
        Journey_PreparingForTheJourney = 3201,
        
        MonumentBuilding_DeliveringResources = 3300,
        MonumentBuilding_CollectingResources = 3301,
        MonumentBuilding_GettingRidOfResources = 3302,
        MonumentBuilding_BuildingConstruct = 3303,
        MonumentBuilding_GoingToMonumentCenter = 3304,
        
        BeingWeird_BeingWeird = 3400,
        
        BuildAltar_BuildingAltar = 3500,
        BuildAltar_GoingToAltar = 3501,
        
        Sacrificing_PickingSacrifice = 3600,
        Sacrificing_GoingToSacrifice = 3601,
        Sacrificing_TakingVictimToAltar = 3602,
        Sacrificing_Sacrificing = 3603,
        
        BeingSacrificed_GoingToAltar = 3700,
        BeingSacrificed_BeingSacrificed = 3701,
        
        DeliverRelic_DeliveringRelic = 3800,
        DeliverRelic_RetrievingRelic = 3801,
        DeliverRelic_HelpingCarryRelic = 3802,
    }
}
