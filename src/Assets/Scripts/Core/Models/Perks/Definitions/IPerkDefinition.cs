/*
 * Assigns a fixed number to every perk kind and defines the contract a perk definition meets. Each
 * PerkType value is set explicitly and grouped by topic into numeric blocks, so a value never
 * depends on where its line sits. An IPerkDefinition applies its effects into a Modifiers object
 * under a PerkId, narrowed by optional restriction arrays, and removes them with the same PerkId.
 * GetModifications lists what it contributes for a given Modifiers object, and ChangesEachTick
 * reports whether it changes every tick.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Perks.Definitions
{
    /// <summary>
    /// Numbers are explicit, so moving a line leaves its value unchanged, while editing a number
    /// changes which perk that number denotes.
    /// </summary>
    public enum PerkType
    {
        /// <summary>
        /// Values 1 to 16 cover influence, fear, tents, hunters and yellow-cult perks; 17 to 24 are
        /// unused, and the founders resume at 25.
        /// </summary>
        HighInfluence = 1,
        LowAgentFear = 2,
        TentMessyTents = 3,
        HighDiscontent = 4,

        HighFear = 5,

        SpecialHunter = 6,
        HuntersHallOnlyAtDaytime = 7,
        
        DeepDreams = 8,
        WastedGift = 9,
        
        YellowCultHindered = 10,
        YellowCultAllowed = 11,
        AShockingExample = 12,
        SpreadingTheSign = 13,
        BannedButNotErased = 14,
        YellowZealots = 15,
        TheYellowCollapse = 16,

        /// <summary>
        /// The four founders match the two axes that IPhilosophyService names: improvement and
        /// protection, and freedom and control.
        /// </summary>
        ProtectionFounder = 25,
        ImprovementFounder = 26,
        FreedomFounder = 27,
        ControlFounder = 28,

        // Resource
        FillingCrops = 29,
        BeautifulGem = 30,
        SpiritStone = 31,
        CosmicShard = 32,

        // ActiveState Based
        PanickingPerk = 100,
        RunningAwayPerk = 101,
        RiotingPerk = 102,

        // Disasters
        EclipseDisaster = 500,
        FloodDisaster = 501,
        LocustDisaster = 502,
        LocustDisasterWave = 503,
        CataclysmDisaster = 504,
        SecondEclipseDisaster = 505,

        /// <summary>
        /// These fear increases share their names with the ShadowDeath and WaterDeath
        /// notifications, numbered 300 and 301.
        /// </summary>
        ShadowDeathFearIncrease = 600,
        WaterDeathFearIncrease = 601,

        // Other
        Neurotic = 700,
        NoDisgust = 701,
        ReliableWorker = 702,
        ImaginativeThinker = 703,
        Skittish = 704,

        // OST Story Perks
        ActOne_AFreshStart = 811,
        ActOne_ContentToBeAlive = 812,
        ActOne_ShockingPast = 813,
        ActOne_ThroughDarknessAndFog = 814,
        
        ActTwo_CostOfEfficiency = 821,
        ActTwo_ExpandingMinds = 822,
        ActTwo_Inspiration = 823,
        ActTwo_MakingHay = 824,
        ActTwo_TimeToInvest = 825,
        ActTwo_SpiritualNeed = 826,
        
        ActThreeShortTempers = 831,
        ActThreeWanderlust = 832,
        ActThreeNeedToTalk = 833,
        ActThreeSenseOfPurpose = 834,
        ActThreeSenseOfBelonging = 835,
        ActThreeSpiritualNeed = 836,
        ActThreeProsperousTimes = 837,
        
        ActFourSocietalCracks = 841,
        ActFourExodus = 842,
        ActFourFourWinds = 843,
        ActFourZeitgeist = 844,
        ActFourSlippingGrip = 845,
        ActFourDisbelief = 846,
        
        ActFiveDespair = 851,
        ActFiveCollapse = 852,
        ActFiveUnrest = 853,
        ActFiveLossOfControl = 854,
        
        // Journey Specials
        Journey_SledgeHammers = 900,
        Journey_BoarSkull = 901,
        Journey_PetrifiedFire = 902,
        Journey_RelaxingHerbs = 903,
        Journey_RegalCloak = 904,
        Journey_TheSkyDisk = 905,
        
        LostOnAJourney = 950,

        // Horn
        NightHorn = 1000,
        StayOutOfWater = 1001,

        // GH Events
        OurFlameGrows = 1100,
        ConqueringTheDarkness = 1101,

        // Agent Actions
        Arguing = 1200,
        Brawling = 1201,

        // Religious Schism
        YgReligiousSchism = 1210,
        YgReligiousSchismYellowFight = 1211,
        YgReligiousSchismGreenFight = 1212,
        YgReligiousSchismYellowEnd = 1213,
        YgReligiousSchismGreenEnd = 1214,
        YgReligiousSchismNeutralEnd = 1215,

        // Monument
        MarkOfFaith = 1216,
        FaithDefamed = 1217,
        
        // Reduce builder needs
        SmallerMeals = 1218,
        // After sacrifice sunken spirit
        SunkenSpirit = 1219,

        // personalities color DMP story perks
        ComfortFromTheDeep = 1300,
        Mudfish = 1301,
        LeakyTents = 1302,
        KeepingDry = 1303,
        RisingFever = 1304,
        GreaterToads = 1305,
        GreaterMushrooms = 1306,

        EclipseRegretPerk = 1400,
        EclipseGratitudePerk = 1401,
        /// <summary>
        /// EclipseRitualConcluded is 1450, set apart from the eclipse reactions at 1400 and 1401.
        /// </summary>
        EclipseRitualConcluded = 1450,
        
        NightTimeWorries = 1500,
        DisorderlyMind = 1501,
        FeelingPestered = 1502,
        AfraidOfChange = 1503,

        // Journey Events
        Bedbound = 1600,
        FasterRecovery = 1601,
        Mutilated = 1602,
        PeaceForTheDead = 1603,
        DrivenByFear = 1604,
        FearsIgnored = 1605,
        ThievesAmongUs = 1606,
        StrongLeadership = 1607,
        IncreasedDiscontent = 1608,
        CleaningDuties = 1609,
        SwarmedByFilth = 1610,
        RestlessNights = 1611,
        CostOfLeniency = 1612,
        HoldingAGrudge = 1613,
        ShepardWitnessed = 1614,
        BeastChallenged = 1615,

        // Despair Deaths
        Sick = 1650,
        StopInteractions = 1651,

        // Birth of the Tribe Ux Event
        TwiceBorn = 1700,

        // New Actions
        // Forager Actions
        AnimalFrenzy = 1800,

        // torch balance
        RavenousFlames = 1801,
        ShadowsEmbrace = 1802,
        // Building
        EnchantedForest = 1803,
        CorruptedFirewood = 1804,

        // Personality Traits
        YShatteredMind = 1805,
        GShatteredMind = 1806,
        ShepherdsVision = 1807,
        BeastsVision = 1808,

        // Quadrant Stuff
        // Outpost perks
        RefinedCopperworks = 1809,
        AncientFormulas = 1810,
        AdvancedTools = 1811,
        AncientProspects = 1812,
        BlazingFurnace = 1813,
        CuriousExplorers = 1814,
        BoredomBreedsCreativity = 1815,
        FocusedResearch = 1816,
        ComprehensiveKnowledge = 1817,
        SpreadingFar = 1818,
        BiggerOutposts = 1819,
        AncientMedicine = 1820,
        RiskyDiscoveries = 1821,
        Decimation = 1822,
        OneTruth = 1823,
        NightStalkers = 1824,
        InnerLight = 1825,
        ForestKingsGowns = 1826,
        RoyalProtection = 1827,
        CalmAfterTheStorm = 1828,
        LuringSmoke = 1829,
        GloryOfTheHunt = 1830,
        FightAndFlight = 1831,
        EfficientMines = 1832,
        CopperStripping = 1833,
        AlchemicalCopper = 1834,
        
        TheUltimatePrice = 1835,
        PiecesOfTheSky = 1836,
        
        AdditionalStonePits = 1837,
        PreservingStone = 1838,
        Pathfinders = 1839,
        
        RelicHunters = 1840,

        // Death Events
        Traumatized = 1900,

        // Zealotry events
        OminousPreachers = 1901,

        // The Rift -- Before Me, The Deluge
        LowSleep = 2000,
        LowFood = 2001,
        LowSocial = 2002,
        LowSpiritualWeird = 2003,
        LowSpiritualInsane = 2004,
        BeingWeird = 2005,
        
        // Big Panic
        PanicEndEffects = 3000,

        // Philosophical
        AheadOfTheirTime = 4000,
        PerspectiveThroughTerror = 4001,
        MothsToAFlame = 4002,
        
        // Monument
        MonumentSacrifice = 4100,
        MonumentAgentSacrificedPerk = 4101
    }

    public interface IPerkDefinition
    {
        PerkType Type { get; }
        /// <summary>
        /// ticksActive is passed as a function, so the definition reads the current value each time
        /// it calls it rather than a number fixed at apply time. The five arrays narrow the perk to
        /// agents, philosophy groups, assigned buildings, quadrants and factions; IPerk documents
        /// an empty agent list as affecting everyone.
        /// </summary>
        void Apply(
            PerkId perkId,
            Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions
        );
        /// <summary>
        /// Takes the same PerkId and Modifiers that Apply received, so that the perk's own entries
        /// are removed.
        /// </summary>
        void Remove(PerkId perkId, Modifiers modifiers);
        IEnumerable<IModifications> GetModifications(Modifiers modifiers);
        bool ChangesEachTick { get; }
    }
}
