/*
 * Numeric ids for Fabric audio events, grouped into ranges: input 1–20, intro 50–51, notifications
 * 100–131, effects 200–212, music 400–404, scenes 500–507, water 800–801, disasters 900–904,
 * agents 1000–1027, buildings 1100–1150, others 1200, locusts 1300, selections 2100–2200 and
 * monument 2300–2307. Every member has an explicit value and no two share one. Moving a line
 * therefore changes nothing, but renumbering changes the integer that member converts to.
 */
namespace RALVALOR.Core.Audio.Fabric
{
    // WARNING this must be identically mapped on both ends. See https://fabric.audiokinetic.com/api/class_fabric_1_1_music_segment_associations.html#ad06720882a078edeab7d4e931e061226
    // When you make changes here, make sure the serialization remains proper
    // 0 	Source 0 	0
    // 1 	Source 0 	1
    // 2 	Source 0 	2
    public enum FabricEventName
    {
        #region Player Inputs
        /// <summary>
        /// The first input block runs contiguously from 1 to 8.
        /// </summary>
        UI_Button_GameStart = 1,
        UI_Button_Select = 2,
        UI_Button_MenuOpen = 3,
        UI_Button_MenuClose = 4,
        UI_Button_Pickup = 5,
        UI_Button_Place = 6,
        UI_Button_Toggle = 7,
        UI_Button_OK = 8,

        /// <summary>
        /// Numbering picks up again at 11 and runs to 20, so 9 and 10 are not assigned to any
        /// member.
        /// </summary>
        UI_Button_Hover = 11,
        UI_Button_Important_A_Hover = 12,
        UI_Button_Important_A_Click = 13,
        UI_Button_Important_B_Hover = 14,
        UI_Button_Important_B_Click = 15,
        UI_Button_Scroll = 16,
        UI_Button_UnlockBuildingUpgrade = 17,
        UI_Button_UnlockSpiritualUpgrade = 18,
        UI_Button_ChooseJourneyOption = 19,
        UI_Button_ChooseStartingPerk = 20,
        #endregion


        #region Intro Screen
        /// <summary>
        /// The intro logos use 50 and 51 and have that range to themselves.
        /// </summary>
        UI_Intro_RenvoNexLogo = 50,
        UI_Intro_RalvalinLogo = 51,
        #endregion

                
        #region Global UI Notifications
        /// <summary>
        /// Every number from 100 to 131 is taken in this region, even though the source order
        /// differs from the numeric order, so the next free notification value is 132.
        /// </summary>
        UI_Notifications_Popup = 100,
        UI_Notifications_Panic = 101,
        UI_Notifications_Riot = 102,

        /// <summary>
        /// Disaster starts and ends are paired by name, not by number: Eclipse 103 with 122, Flood
        /// 106 with 123, Locust 121 with 124, Cataclysm 125 with 126, and Plague 127 with 128.
        /// </summary>
        UI_Notifications_Eclipse = 103,
        UI_Notifications_EclipseEnd = 122,
        UI_Notifications_Flood = 106,
        UI_Notifications_FloodEnd = 123,
        UI_Notifications_Locust = 121,
        UI_Notifications_Cataclysm = 125,
        UI_Notifications_CataclysmEnd = 126,
        UI_Notifications_Plague = 127,
        UI_Notifications_PlagueEnd = 128,
        UI_Notifications_LocustEnd = 124,
        
        /// <summary>
        /// The won and lost outcomes are far apart in value: 104 and 130.
        /// </summary>
        UI_Notifications_GameOver_Won = 104,
        UI_Notifications_GameOver_Lost = 130,

        UI_Notifications_NewAct = 105,
        UI_Notifications_FinalAct = 129,
        UI_Notifications_ChooseStartingPerk = 131,

        UI_Notifications_Journeys_Started = 107,

        UI_Notifications_Journeys_FinishedReachedHome = 108,
        UI_Notifications_Journeys_FinishedAllDied = 109,

        UI_Notifications_Journeys_Event = 110,

        UI_Notifications_Journeys_Events_Campfire = 111,
        UI_Notifications_Journeys_Events_Fields = 112,
        UI_Notifications_Journeys_Events_Forest = 113,
        UI_Notifications_Journeys_Events_Mountainside = 114,
        UI_Notifications_Journeys_Events_Ruins = 115,
        UI_Notifications_Journeys_Events_Waterside = 116,
        UI_Notifications_Journeys_Events_Wetlands = 117,

        UI_Notifications_Caravans_Outpost_Start = 118,
        UI_Notifications_Caravans_Outpost_Arrive = 119,
        UI_Notifications_InnerConflict = 120,
        #endregion Global UI Notifications
        
        #region SFX and Diegetic Music
        /// <summary>
        /// Effects fill 200 to 212 with no gaps. StayOutOfWaterHorn (211) and EclipseRitual (212)
        /// sit out of numeric order, so 213 is the next free effect value.
        /// </summary>
        SFX_ConstructStone = 200,
        SFX_ConstructWood = 201,
        SFX_DemolishStone = 202,
        SFX_DemolishWood = 203,
        SFX_NightHorn = 204,
        SFX_StayOutOfWaterHorn = 211,
        SFX_Thunder = 205,
        SFX_TentacleAttack = 206,
        SFX_Ritual = 207,
        SFX_EclipseRitual = 212,

        SFX_StrategyView_Enter = 208,
        SFX_StrategyView_Exit = 209,
        
        SFX_ClickGround = 210,
        #endregion
        
        
        #region Non-Diegetic Music
        // No more music besides the Intro and Closing should go by Event - it should all go by Segment.
        Music_Safe = 400,
        /// <summary>
        /// The music values run 400 to 404 in declaration order.
        /// </summary>
        Music_Unsafe = 401,
        Music_Relief = 402,
        Music_Neutral = 403,
        Music_Events = 404,
        #endregion
        
        
        #region Scenes
        /// <summary>
        /// Each exit id is its enter id plus 4: Intro 500→504, MainMenu 501→505, IntroCutScene
        /// 502→506, Main 503→507.
        /// </summary>
        Scenes_EnterIntro = 500,
        Scenes_EnterMainMenu = 501,
        Scenes_EnterIntroCutScene = 502,
        Scenes_EnterMain = 503,
        
        Scenes_ExitIntro = 504,
        Scenes_ExitMainMenu = 505,
        Scenes_ExitIntroCutScene = 506,
        Scenes_ExitMain = 507,
        #endregion Scenes
        
        
        #region Water Eyeballs
        // needs to be placed in Buildings/Ambience.
        // Also, buildings shouldn't stop their ambient sounds just because they're in Eyeball Mode!
        // That would kind of destroy the immersion. :)
        SFX_Water_Raise = 800,
        /// <summary>
        /// Raise and lower take the adjacent values 800 and 801.
        /// </summary>
        SFX_Water_Lower = 801,
        #endregion

        #region Disasters
        /// <summary>
        /// The disaster stage effects fill 900 to 904: flood raise and lower, locust spawn and
        /// wave, then tribe infection.
        /// </summary>
        SFX_FloodRaiseWaterStage = 900,
        SFX_FloodLowerWaterStage = 901,

        SFX_LocustSpawnStage = 902,
        SFX_LocustWaveStage = 903,
        
        SFX_InfectTribeStage = 904,


        #endregion Disasters
        
        
        


        #region Agents Sounds
        /// <summary>
        /// Footstep is 1000 even though it is listed after Whisper (1001). Agent actions fill
        /// 1000–1009, and deliveries start again at 1020.
        /// </summary>
        SFX_Agents_Whisper = 1001,
        SFX_Agents_Footstep = 1000,
        SFX_Agents_Punch = 1002,
        SFX_Agents_GroundWork = 1003,
        SFX_Agents_Mine = 1004,
        SFX_Agents_ChopTree = 1005,
        SFX_Agents_Stab = 1006,
        SFX_Agents_ScratchSelf = 1007,
        SFX_Agents_Farm = 1008,
        SFX_Agents_Swim = 1009,

        /// <summary>
        /// Deliveries fill 1020 to 1027, so 1010 to 1019 are not assigned.
        /// </summary>
        SFX_Agents_DeliverStone = 1020,
        SFX_Agents_DeliverWood = 1021,
        SFX_Agents_DeliverFood = 1022,
        SFX_Agents_DeliverGreenMedicine = 1023,
        SFX_Agents_DeliverRedMedicine = 1024,
        SFX_Agents_DeliverYellowMedicine = 1025,
        SFX_Agents_DeliverCopperOre = 1026,
        SFX_Agents_DeliverCopper = 1027,

        #endregion Agent Sounds

        #region Buildings
        // Ambience
        SFX_Buildings_Ambience_Beacon = 1100,
        /// <summary>
        /// The ambience ids run 1100 (Beacon) to 1122 (ShepherdsGateway) in the same building order
        /// as the selection ids further down.
        /// </summary>
        SFX_Buildings_Ambience_CropFarm = 1101,
        SFX_Buildings_Ambience_CropField = 1102,
        SFX_Buildings_Ambience_ExplorerPlatform = 1103,
        SFX_Buildings_Ambience_Granary = 1104,
        SFX_Buildings_Ambience_GreenMedicineFarm = 1105,
        SFX_Buildings_Ambience_HuntersHall = 1106,
        SFX_Buildings_Ambience_LumberCamp = 1107,
        SFX_Buildings_Ambience_RedMedicineFarm = 1108,
        SFX_Buildings_Ambience_SpiritLodge = 1109,
        SFX_Buildings_Ambience_Stockpile = 1110,
        SFX_Buildings_Ambience_StonePit = 1111,
        SFX_Buildings_Ambience_Tent = 1112,
        SFX_Buildings_Ambience_TheFire = 1113,
        SFX_Buildings_Ambience_Tinkery = 1114,
        SFX_Buildings_Ambience_YellowMedicineFarm = 1115,
        SFX_Buildings_Ambience_OutpostFire = 1116,
        SFX_Buildings_Ambience_TradePost = 1117,
        SFX_Buildings_Ambience_CopperOreMine = 1118,
        SFX_Buildings_Ambience_CopperFurnace = 1119,
        SFX_Buildings_Ambience_Excavation = 1120,
        SFX_Buildings_Ambience_FloodBarrier = 1121,
        SFX_Buildings_Ambience_ShepherdsGateway = 1122,


        // Deliveries
        SFX_Buildings_SendToShepherd = 1150,
        #endregion Buildings

        
        #region Others

        // Locust-Specific
        SFX_Others_Ambience_LocalLocusts = 1200,
        #endregion Others
        
        #region Locusts

        /// <summary>
        /// Locust hive destruction has 1300 to itself, and the local locust ambience has 1200.
        /// </summary>
        SFX_LocustHives_Destroyed = 1300,
        #endregion Locusts

        #region Selections
        // These placed here for alphanumeric order... but like Scenes, these need to be 2XXX numbers, which really ruins that order.
        
        // Select SFX
        UI_Buildings_Select_Beacon = 2100,
        /// <summary>
        /// Each building's select id is its ambience id plus 1000. For example, TradePost is 1117
        /// and 2117, and ShepherdsGateway is 1122 and 2122. Both lists must grow together to keep
        /// this pairing.
        /// </summary>
        UI_Buildings_Select_CropFarm = 2101,
        UI_Buildings_Select_CropField = 2102,
        UI_Buildings_Select_ExplorerPlatform = 2103,
        UI_Buildings_Select_Granary = 2104,
        UI_Buildings_Select_GreenMedicineFarm = 2105,
        UI_Buildings_Select_HuntersHall = 2106,
        UI_Buildings_Select_LumberCamp = 2107,
        UI_Buildings_Select_RedMedicineFarm = 2108,
        UI_Buildings_Select_SpiritLodge = 2109,
        UI_Buildings_Select_Stockpile = 2110,
        UI_Buildings_Select_StonePit = 2111,
        UI_Buildings_Select_Tent = 2112,
        UI_Buildings_Select_TheFire = 2113,
        UI_Buildings_Select_Tinkery = 2114,
        UI_Buildings_Select_YellowMedicineFarm = 2115,
        UI_Buildings_Select_OutpostFire = 2116,
        UI_Buildings_Select_TradePost = 2117,
        UI_Buildings_Select_CopperOreMine = 2118,
        UI_Buildings_Select_CopperFurnace = 2119,
        UI_Buildings_Select_Excavation = 2120,
        UI_Buildings_Select_FloodBarrier = 2121,
        UI_Buildings_Select_ShepherdsGateway = 2122,


        /// <summary>
        /// The locust hive selection starts its own hundred at 2200.
        /// </summary>
        UI_Others_Select_LocustHive = 2200,
        #endregion Selections

        #region Monument
        /// <summary>
        /// The monument events fill 2300 to 2307 in order, and Ambience_Cloud closes the enum
        /// without a trailing comma.
        /// </summary>
        SFX_Monument_Sacrifice = 2300,
        SFX_Monument_StoneConstructBuilt = 2301,
        SFX_Monument_WoodConstructBuilt = 2302,
        SFX_Monument_FoodConstructBuilt = 2303,
        SFX_Monument_CopperConstructBuilt = 2304,
        SFX_Monument_AltarBuilt = 2305,
        SFX_Monument_RelicDelivered = 2306,
        SFX_Monument_Ambience_Cloud = 2307
        #endregion Monument
    }
}
