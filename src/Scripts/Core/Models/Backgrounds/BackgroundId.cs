namespace RALVALOR.Core.Models.Backgrounds
{
  public enum BackgroundId
  {
    Forest = 2,
    CampFire = 3,
    GroupOfPeople = 4,

    // Needs for event outcomes
    MonstersInTheDark = 5,
    SpiritLodge = 6,
    YellowDream = 7,
    GreenDream = 8,
    RedDream = 9,
    Riot = 10,
    Eclipse = 11,
    Flood = 12,
    
    // Buildings
    CopperFurnace = 23,
    CopperOre = 24,
    Excavation = 25,

    // Pause menu
    JourneyLoadout = 13,

    // Journey Start
    JourneyStarted = 17,

    // Journey Primordial Forest
    JourneyEventPrimordialForest = 14,

    // Journey Primordial Spooky Tree
    JourneyEventPrimordialSpookyTree = 15,
    
    // Journey Primordial Standing Stones
    JourneyEventPrimordialStandingStones = 16,
    
    // Journey Primordial Gloomy Meadow
    JourneyEventPrimordialGloomyMeadow = 29,

    // Journey Water Sunset
    JourneyEventWaterSunset = 20,
    
    // Journey Wetlands Sunset
    JourneyEventWetlandsSunset = 21,
    
    // Journey Mountain Side
    JourneyEventMountainSide = 22,
    
    // Journey reach home
    JourneyReachedHome = 18,

    // Journey all died
    JourneyAllDied = 19,
    
    // Event.InnerConflict.yg.ReligiousSchism
    InnerConflictYgReligiousSchism = 26,
    
    // Event.InnerConflict.yg.ReligiousSchism.End - Tribe all hold hands
    InnerConflictYgReligiousSchismEnd = 27,
    
    // Event.InnerConflict.yg.ReligiousSchism.End - Tribe is covered in blood
    InnerConflictYgReligiousSchismEndBlood = 28,
    
    // Forest clearing day time
    ForestClearingSunny = 30,
    
    // Tribe members talking at night
    TribeMembersTalkingNight = 31,

    TribeMembersInCampSunset = 32,

    RelicsDescent = 33,

    SomethingLurkingInFog = 34,

    SomethingLurkingBehindTrees = 35,

    RaincloudsGather = 36,

    RaincloudsBreakingUp = 37,

    WetRainyForest = 38,

    ViolenceInTheCamp = 39,
    
    // Event.Eclipse
    EclipseWithClouds = 40,
    
    EclipseFogSurroundingTribeMembers = 41,
    
    EclipseTentaclesWithTrees = 42,
    
    TribeMembersPushingSomeoneIntoEclipseFog = 43,
    
    TribeMembersKillingSomeoneInEclipseFog = 44,
    
    TribeMembersScaredAtTheCampfire = 45,
    
    TribeMemberIdlingAtTheCampfire = 46,
    
    EclipseEndingWithClouds = 47,
    
    // Event.Crisis.Faction
    FactionFreedom = 48,
    
    FactionImprovement = 49,
    
    FactionProtection = 50,
    
    FactionControl = 51,
    
    LocustWithYellowSun = 52,
    GreenTreeInWasteland = 53,
    LocustInfestation = 54,
    LocustCreature = 55,
    CataclysmStarts = 56,
    TribeMembersInsane = 57,
    CataclysmMonument = 58,
    CataclysmTentacles = 59,
    CataclysmVision = 60,
    PlagueStarts = 61,
    PlagueEnds = 62,
  }

  public enum JourneyBackgroundTheme
  {
    Campfire = 1,
    Fields = 2,
    Forest = 3,
    Mountainside = 4,
    Ruins = 5,
    Waterside = 6,
    Wetlands = 7,
  }
}
