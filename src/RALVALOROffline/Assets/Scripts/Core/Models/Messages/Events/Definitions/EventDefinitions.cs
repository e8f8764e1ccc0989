/*
 * Keeps one serialized instance of every scripted event definition, grouped into nested holder
 * classes per event category so the Unity inspector shows them as foldable sections. AllEvents
 * flattens those holders into a fresh array on every read. EnabledEvents filters that array down
 * to enabled events, logs a warning for each enabled event without ForcePause, and returns the
 * result typed as IEventDefinition. LogSpecificEventCategoryStats narrows EnabledEvents further,
 * to weighted events whose category and type match the two values picked in the inspector, and
 * writes their ids to the debug log. Nothing is computed ahead of time: each property read walks
 * the holders again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Act5SpecialEvents;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.CharacterTraitManipulation;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.CropFarm;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Disasters;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Eclipse;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.FactionSpawn;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Fear;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Flood;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.HuntersHall;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.InnerConflicts.ReligiousSchism.YellowGreen;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.LocustEvents;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.LowConditionEvents;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.MessyTent;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.MysteriousWanderer;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.NewGroup;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OpinionSpawn;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OutpostEstablished.Outpost1;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OutpostEstablished.Outpost2;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OutpostEstablished.Outpost3;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OutpostEstablished.Outpost4;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OutpostEstablished.Outpost5;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.OutpostEstablished.Outpost6;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RiotEvents;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.SpecialHunter;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Tinkery;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.WeirdEvents;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.WeirdSpawnEvents;
using RALVALOR.Core.Models.Messages.Events.Definitions.Categories.YellowChainEvent1;
using RALVALOR.Core.Models.Messages.Events.Types.Regular;
using RALVALOR.Core.Util.Logging;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions
{
  /// <summary>
  /// Marked Serializable so another Unity-serialized object can embed it as a field and persist
  /// every nested holder below. The class has no constructor logic, so all of its default contents
  /// come from the field initializers.
  /// </summary>
  [Serializable]
  public class EventDefinitions
  {
    /// <summary>
    /// Only LogSpecificEventCategoryStats reads this field; it is the category half of that
    /// method's filter. The Header attribute just puts a label above this pair of fields in the
    /// inspector.
    /// </summary>
    [SerializeField] [Header("Event Category Stats")]
    private RegularEventCategory category;
    /// <summary>
    /// This is the type half of the stats filter. An event is counted only when its
    /// RegularEventType equals this value and its Category also equals category, so setting only
    /// one of the two fields has no effect on its own.
    /// </summary>
    [SerializeField]
    private RegularEventType type;

    /// <summary>
    /// Every holder below follows the same pattern. Its fields are public so that AllEvents in the
    /// enclosing class can read them, because C# gives an outer type no access to a nested type's
    /// private members. Each field is also initialised with new, so a freshly built instance never
    /// gives AllEvents a null to dereference.
    /// </summary>
    [Serializable]
    public class CropFarm{
      [SerializeField] public FillingCrops fillingCrops = new FillingCrops();
    }
    /// <summary>
    /// AllEvents lists secondEclipseDisaster and secondEclipseDisasterEnd last in this group, after
    /// the cataclysm pair, although they are declared third and fourth. So position in AllEvents
    /// does not follow declaration order here.
    /// </summary>
    [Serializable]
    public class Disasters{
      [SerializeField] public EclipseDisasterEvent eclipseDisaster = new EclipseDisasterEvent();
      [SerializeField] public EclipseDisasterEndEvent eclipseDisasterEnd = new EclipseDisasterEndEvent();
      [SerializeField] public SecondEclipseDisasterEvent secondEclipseDisaster= new SecondEclipseDisasterEvent();
      [SerializeField] public SecondEclipseDisasterEndEvent secondEclipseDisasterEnd = new SecondEclipseDisasterEndEvent();
      [SerializeField] public FloodDisasterEvent floodDisaster = new FloodDisasterEvent();
      [SerializeField] public FloodDisasterStage2Event floodDisasterStage2 = new FloodDisasterStage2Event();
      [SerializeField] public FloodDisasterStage3Event floodDisasterStage3 = new FloodDisasterStage3Event();
      [SerializeField] public FloodDisasterStage4Event floodDisasterStage4 = new FloodDisasterStage4Event();
      [SerializeField] public FloodDisasterStage6Event floodDisasterStage6 = new FloodDisasterStage6Event();
      [SerializeField] public LocustDisasterEvent locustDisaster = new LocustDisasterEvent();
      [SerializeField] public LocustDisasterEndEvent locustDisasterEnd = new LocustDisasterEndEvent();
      [SerializeField] public PlagueDisasterEvent plagueDisaster = new PlagueDisasterEvent();
      [SerializeField] public PlagueDisasterEndEvent plagueDisasterEnd = new PlagueDisasterEndEvent();
      [SerializeField] public CataclysmDisasterEvent cataclysmDisaster = new CataclysmDisasterEvent();
      [SerializeField] public CataclysmDisasterEndEvent cataclysmDisasterEnd = new CataclysmDisasterEndEvent();
      
    }
    /// <summary>
    /// Both fields of this holder appear in AllEvents, in the order they are declared.
    /// </summary>
    [Serializable]
    public class Fear{
      [SerializeField] public NeuroticRumours neuroticRumours = new NeuroticRumours();
      [SerializeField] public ToleranceDrops toleranceDrops = new ToleranceDrops();

    }
    /// <summary>
    /// Single-definition holder. It still needs its own line in AllEvents, or the definition shows
    /// in the inspector but never reaches EnabledEvents.
    /// </summary>
    [Serializable]
    public class HuntersHall{
      [SerializeField] public HunterHall1Event hunterHall1 = new HunterHall1Event();

    }
    /// <summary>
    /// Both definitions are listed in AllEvents in declaration order.
    /// </summary>
    [Serializable]
    public class MessyTent{
      [SerializeField] public MessyTent1Event messyTent1 = new MessyTent1Event();
      [SerializeField] public MessyTent2Event messyTent2 = new MessyTent2Event();
    }
    /// <summary>
    /// AllEvents lists enoughStone and notEnoughStone before wandererArrives, which is not the
    /// order in which they are declared here.
    /// </summary>
    [Serializable]
    public class MysteriousWanderer{
      [SerializeField] public WandererArrives wandererArrives = new WandererArrives();
      [SerializeField] public EnoughStone enoughStone = new EnoughStone();
      [SerializeField] public NotEnoughStone notEnoughStone = new NotEnoughStone();
    }
    /// <summary>
    /// Field names here carry an Event suffix, unlike most holders, and AllEvents uses them exactly
    /// as spelled.
    /// </summary>
    [Serializable]
    public class NewGroup{
      [SerializeField] public NewGroup1Event newGroup1Event = new NewGroup1Event();
      [SerializeField] public NewGroup2Event newGroup2Event = new NewGroup2Event();
      [SerializeField] public NewGroup3Event newGroup3Event = new NewGroup3Event();
    }
    /// <summary>
    /// Groups six holders of identical shape, one per outpost. Each holds its own distinct
    /// CopperOre, Relics and Stone definition types. AllEvents walks them outpost by outpost in
    /// that three-field order, giving runs of three entries.
    /// </summary>
    [Serializable]
    public class OutpostEstablished
    {
      /// <summary>
      /// Adding an outpost takes three steps: a new nested class like this one, a field in the list
      /// further down, and three entries in AllEvents. The field alone only makes it visible in the
      /// inspector.
      /// </summary>
      [Serializable]
      public class Outpost1{
        [SerializeField] public Outpost1CopperOre outpost1CopperOre = new Outpost1CopperOre();
        [SerializeField] public Outpost1Relics outpost1Relics = new Outpost1Relics();
        [SerializeField] public Outpost1Stone outpost1Stone = new Outpost1Stone();
      }
      [Serializable]
      public class Outpost2{
        [SerializeField] public Outpost2CopperOre outpost2CopperOre = new Outpost2CopperOre();
        [SerializeField] public Outpost2Relics outpost2Relics = new Outpost2Relics();
        [SerializeField] public Outpost2Stone outpost2Stone = new Outpost2Stone();
      }
      [Serializable]
      public class Outpost3{
        [SerializeField] public Outpost3CopperOre outpost3CopperOre = new Outpost3CopperOre();
        [SerializeField] public Outpost3Relics outpost3Relics = new Outpost3Relics();
        [SerializeField] public Outpost3Stone outpost3Stone = new Outpost3Stone();
      }
      [Serializable]
      public class Outpost4{
        [SerializeField] public Outpost4CopperOre outpost4CopperOre = new Outpost4CopperOre();
        [SerializeField] public Outpost4Relics outpost4Relics = new Outpost4Relics();
        [SerializeField] public Outpost4Stone outpost4Stone = new Outpost4Stone();
      }
      [Serializable]
      public class Outpost5{
        [SerializeField] public Outpost5CopperOre outpost5CopperOre = new Outpost5CopperOre();
        [SerializeField] public Outpost5Relics outpost5Relics = new Outpost5Relics();
        [SerializeField] public Outpost5Stone outpost5Stone = new Outpost5Stone();
      }
      [Serializable]
      public class Outpost6{
        [SerializeField] public Outpost6CopperOre outpost6CopperOre = new Outpost6CopperOre();
        [SerializeField] public Outpost6Relics outpost6Relics = new Outpost6Relics();
        [SerializeField] public Outpost6Stone outpost6Stone = new Outpost6Stone();
      }
      /// <summary>
      /// AllEvents reads through these fields to the definitions inside them. If a holder here were
      /// null, building the array would throw a NullReferenceException, so each one must stay
      /// non-null.
      /// </summary>
      [SerializeField] public Outpost1 outpost1 = new Outpost1();
      [SerializeField] public Outpost2 outpost2 = new Outpost2();
      [SerializeField] public Outpost3 outpost3 = new Outpost3();
      [SerializeField] public Outpost4 outpost4 = new Outpost4();
      [SerializeField] public Outpost5 outpost5 = new Outpost5();
      [SerializeField] public Outpost6 outpost6 = new Outpost6();
    }

    /// <summary>
    /// Both definitions are listed in AllEvents in declaration order.
    /// </summary>
    [Serializable]
    public class Riots
    {
      [SerializeField] public PanicEvent panicEvent = new PanicEvent();
      [SerializeField] public RiotEvent riotEvent = new RiotEvent();
    }

    /// <summary>
    /// Single-definition holder; its one field is listed in AllEvents.
    /// </summary>
    [Serializable]
    public class SpecialHunter
    {
      [SerializeField] public SpecialHunter1Event specialHunter1 = new SpecialHunter1Event();
    }
    /// <summary>
    /// AllEvents lists disappointedTinkers first, then foodForThough and tinkersDelight, which
    /// differs from the declaration order below.
    /// </summary>
    [Serializable]
    public class Tinkery
    {
      [SerializeField] public FoodForThough foodForThough = new FoodForThough();
      [SerializeField] public TinkersDelight tinkersDelight = new TinkersDelight();
      [SerializeField] public DisappointedTinkers disappointedTinkers = new DisappointedTinkers();
    }
    /// <summary>
    /// AllEvents lists these seven in alphabetical order of field name. That places
    /// nightOfTheOrangeRobes and persecutionOfTheWicked before theFirstSigns, although they are
    /// declared last.
    /// </summary>
    [Serializable]
    public class YellowChainEvent1
    {
      [SerializeField] public AStrangeGiftEvent aStrangeGift = new AStrangeGiftEvent();
      [SerializeField] public DreamsOfYellowEvent dreamsOfYellow = new DreamsOfYellowEvent();
      [SerializeField] public TheFirstSignsEvent theFirstSigns = new TheFirstSignsEvent();
      [SerializeField] public TheSignsAreEverywhereEvent theSignsAreEverywhere = new TheSignsAreEverywhereEvent();
      [SerializeField] public YellowChasmEvent yellowChasm = new YellowChasmEvent();
      [SerializeField] public NightOfTheOrangeRobesEvent nightOfTheOrangeRobes = new NightOfTheOrangeRobesEvent();
      [SerializeField] public PersecutionOfTheWickedEvent persecutionOfTheWicked = new PersecutionOfTheWickedEvent();
    }

    /// <summary>
    /// Holds only a chain holder. AllEvents reaches its definitions two levels down, through
    /// eclipse.offeringsToHorrorsChain.
    /// </summary>
    [Serializable]
    public class Eclipse
    {
      [SerializeField] public EclipseOfferingsToHorrorsChain offeringsToHorrorsChain = new EclipseOfferingsToHorrorsChain();
    }
    /// <summary>
    /// Declared at the EventDefinitions level rather than inside Eclipse, but within this class
    /// only Eclipse uses it. AllEvents lists its four definitions in declaration order.
    /// </summary>
    [Serializable]
    public class EclipseOfferingsToHorrorsChain
    {
      [SerializeField] public OfferingsToHorrors offeringsToHorrors = new OfferingsToHorrors();
      [SerializeField] public HungerStillLingers hungerStillLingers= new HungerStillLingers();
      [SerializeField] public WastedSacrifice wastedSacrifice= new WastedSacrifice();
      [SerializeField] public FeastAndSatisfaction feastAndSatisfaction= new FeastAndSatisfaction();
    }
    
    /// <summary>
    /// Mixes four chain holders with three standalone definitions. AllEvents lists every chain
    /// member first, chain by chain in declaration order, then twistedReflections, spawnsOfMuck and
    /// dripDripDrip.
    /// </summary>
    [Serializable]
    public class Flood{
      [SerializeField] public FloodGreatDepthsChain greatDepthsChain = new FloodGreatDepthsChain();
      [SerializeField] public FloodRainSicknessChain rainSicknessChain = new FloodRainSicknessChain();
      [SerializeField] public FloodGRainGrowthChain gRainGrowthChain = new FloodGRainGrowthChain();
      [SerializeField] public FloodYRainGrowthChain yRainGrowthChain = new FloodYRainGrowthChain();
      
      /// <summary>
      /// These three sit directly on the Flood holder rather than inside a chain, so AllEvents
      /// reads them one level down instead of two.
      /// </summary>
      [SerializeField] public TwistedReflections twistedReflections = new TwistedReflections();
      [SerializeField] public SpawnsOfMuck spawnsOfMuck = new SpawnsOfMuck();
      [SerializeField] public DripDripDrip dripDripDrip = new DripDripDrip();
    }
    /// <summary>
    /// Two-definition chain holder. Its fields are listed in AllEvents in declaration order, just
    /// after the Flood header comment there.
    /// </summary>
    [Serializable]
    public class FloodGreatDepthsChain
    {
      [SerializeField] public FromTheDepthsTheyCome fromTheDepthsTheyCome = new FromTheDepthsTheyCome();
      [SerializeField] public FreeingTheWaters freeingTheWaters = new FreeingTheWaters();
    }   
    /// <summary>
    /// Two-definition chain holder, listed in AllEvents right after greatDepthsChain.
    /// </summary>
    [Serializable]
    public class FloodRainSicknessChain
    {
      [SerializeField] public FearOfTheWet fearOfTheWet = new FearOfTheWet();
      [SerializeField] public FragileLife fragileLife = new FragileLife();
    }
    /// <summary>
    /// Has the same six-field shape as FloodGRainGrowthChain but uses distinct types. Although
    /// declared first, AllEvents lists it after the G chain, following the field order in Flood.
    /// </summary>
    [Serializable]
    public class FloodYRainGrowthChain
    {
      [SerializeField] public YBlessedByTheRain yBlessedByTheRain= new YBlessedByTheRain();
      [SerializeField] public YLostInTheYellow yLostInTheYellow= new YLostInTheYellow();
      [SerializeField] public YHorrorsInYellow yHorrorsInYellow= new YHorrorsInYellow();
      [SerializeField] public YTheYellowDeath yTheYellowDeath = new YTheYellowDeath();
      [SerializeField] public YFadedYellowGlory yFadedYellowGlory= new YFadedYellowGlory();
      [SerializeField] public YPlayingWithPoison yPlayingWithPoison= new YPlayingWithPoison();
    }  
    /// <summary>
    /// Six-field chain holder. AllEvents lists its members in declaration order, before the
    /// matching Y chain.
    /// </summary>
    [Serializable]
    public class FloodGRainGrowthChain
    {
      [SerializeField] public GBlessedByTheRain gBlessedByTheRain= new GBlessedByTheRain();
      [SerializeField] public GLostInTheGreen gLostInTheGreen= new GLostInTheGreen();
      [SerializeField] public GHorrorsInGreen gHorrorsInGreen= new GHorrorsInGreen();
      [SerializeField] public GTheGreenDeath gTheGreenDeath= new GTheGreenDeath();
      [SerializeField] public GFadedGreenGlory gFadedGreenGlory= new GFadedGreenGlory();
      [SerializeField] public GPlayingWithPoison gPlayingWithPoison= new GPlayingWithPoison();
    }
    
    /// <summary>
    /// The deepest nesting in the class. AllEvents reaches the 13 definitions through
    /// innerConflicts.religiousSchism.yellowGreen, so each of those three levels must be non-null.
    /// </summary>
    [Serializable]
    public class InnerConflicts
    {
      [SerializeField] public ReligiousSchism religiousSchism = new ReligiousSchism();
      
      /// <summary>
      /// Only an intermediate level: it holds one schism variant, with no definitions of its own.
      /// </summary>
      [Serializable]
      public class ReligiousSchism
      {
        /// <summary>
        /// This field has no SerializeField attribute. It is public and its type is Serializable,
        /// though, so Unity's serializer still persists it like the attributed fields around it.
        /// </summary>
        public YellowGreen yellowGreen = new YellowGreen();
        
        [Serializable]
        public class YellowGreen
        {
          /// <summary>
          /// The Header attributes split this holder into start, fight, end and scoring sections in
          /// the inspector. AllEvents lists the fields in that same section order and in
          /// declaration order within each section.
          /// </summary>
          [Header("Start")]
          [SerializeField] public YgReligiousSchismStart start = new YgReligiousSchismStart();
          
          /// <summary>
          /// The two fight outcomes are separate definition types, and both are included in
          /// AllEvents.
          /// </summary>
          [Header("Fight")]
          [SerializeField] public YgReligiousSchismYWinFight yellowWinFight = new YgReligiousSchismYWinFight();
          [SerializeField] public YgReligiousSchismGWinFight greenWinFight = new YgReligiousSchismGWinFight();
          
          /// <summary>
          /// There are three end definitions, one of them neutral, and all three are listed in
          /// AllEvents in the order declared here.
          /// </summary>
          [Header("End")]
          [SerializeField] public YgReligiousSchismGEnd greenEnd = new YgReligiousSchismGEnd();
          [SerializeField] public YgReligiousSchismYEnd yellowEnd = new YgReligiousSchismYEnd();
          [SerializeField] public YgReligiousSchismNeutralEnd neutralEnd = new YgReligiousSchismNeutralEnd();
        
          /// <summary>
          /// Seven scoring definitions, which close the inner-conflict block of AllEvents in
          /// declaration order.
          /// </summary>
          [Header("Scoring")]
          [SerializeField] public YgSanctityOfWork sanctityOfWork = new YgSanctityOfWork();
          [SerializeField] public YgEmbracingTheBeast embracingTheBeast = new YgEmbracingTheBeast();
          [SerializeField] public YgHatredMadeManifest hatredMadeManifest = new YgHatredMadeManifest();
          [SerializeField] public YgPainFromPassion painFromPassion = new YgPainFromPassion();
          [SerializeField] public YgHideYourFaith hideYourFaith = new YgHideYourFaith();
          [SerializeField] public YgJustEnoughAndNoMore justEnoughAndNoMore = new YgJustEnoughAndNoMore();
          [SerializeField] public YgMarksOfShame marksOfShame = new YgMarksOfShame();
        }
        
      }
    }
    
    /// <summary>
    /// AllEvents lists all nine fields in declaration order, so a new field added here also needs
    /// its line in the Category_Opinion_Spawn block there.
    /// </summary>
    [Serializable]
    public class OpinionSpawn
    {
      [SerializeField] public GreenYellowChoice greenYellowChoice = new GreenYellowChoice();
      [SerializeField] public YellowGroupJoins yellowGroupJoins = new YellowGroupJoins();
      [SerializeField] public GreenCost greenCost = new GreenCost();
      [SerializeField] public FreedomGroupJoins freedomGroupJoins = new FreedomGroupJoins();
      [SerializeField] public ControlCost controlCost = new ControlCost();
      [SerializeField] public FreedomControlChoice freedomControlChoice = new FreedomControlChoice();
      [SerializeField] public ProtectionCost protectionCost = new ProtectionCost();
      [SerializeField] public ImprovementGroupJoins improvementGroupJoins = new ImprovementGroupJoins();
      [SerializeField] public ProtectionImprovementChoice protectionImprovementChoice = new ProtectionImprovementChoice();
      
    }
    
    /// <summary>
    /// Shares its six-slot shape with CharacterTraitManipulation, but this one declares yellow
    /// before green. AllEvents follows each holder's own order, so the two blocks are not in step
    /// there.
    /// </summary>
    [Serializable]
    public class FactionSpawn
    {
      [SerializeField] public YellowFactionSpawn yellowFactionSpawn = new YellowFactionSpawn();
      [SerializeField] public GreenFactionSpawn greenFactionSpawn = new GreenFactionSpawn();
      [SerializeField] public ProtectionFactionSpawn protectionFactionSpawn = new ProtectionFactionSpawn();
      [SerializeField] public FreedomFactionSpawn freedomFactionSpawn = new FreedomFactionSpawn();
      [SerializeField] public ImprovementFactionSpawn improvementFactionSpawn = new ImprovementFactionSpawn();
      [SerializeField] public ControlFactionSpawn controlFactionSpawn = new ControlFactionSpawn();
    }
    
    /// <summary>
    /// Six definitions listed in AllEvents in declaration order, with green first, unlike
    /// FactionSpawn.
    /// </summary>
    [Serializable]
    public class CharacterTraitManipulation
    {
      [SerializeField] public GreenManipulation greenManipulation = new GreenManipulation();
      [SerializeField] public YellowManipulation yellowManipulation = new YellowManipulation();
      [SerializeField] public ProtectionManipulation protectionManipulation = new ProtectionManipulation();
      [SerializeField] public FreedomManipulation freedomManipulation = new FreedomManipulation();
      [SerializeField] public ImprovementManipulation improvementManipulation = new ImprovementManipulation();
      [SerializeField] public ControlManipulation controlManipulation = new ControlManipulation();
    }

    /// <summary>
    /// Thirteen definitions, all listed in AllEvents in declaration order.
    /// </summary>
    [Serializable]
    public class LocustEvents
    {
      [SerializeField] public LocustInfection locustInfection = new LocustInfection();
      [SerializeField] public SurgeryComplications surgeryComplications = new SurgeryComplications();
      [SerializeField] public LocustLarvae locustLarvae = new LocustLarvae();
      [SerializeField] public LocustHive locustHive = new LocustHive();
      [SerializeField] public LocustAttackGranary locustAttackGranary = new LocustAttackGranary();
      [SerializeField] public LocustFoodStolen locustFoodStolen = new LocustFoodStolen();
      [SerializeField] public CrawlingLocust crawlingLocust = new CrawlingLocust();
      [SerializeField] public NoPeaceInSleep noPeaceInSleep = new NoPeaceInSleep();
      [SerializeField] public SwarmStricken swarmStricken = new SwarmStricken();
      [SerializeField] public CallOfTheHive callOfTheHive = new CallOfTheHive();
      [SerializeField] public HiveDefender hiveDefender = new HiveDefender();
      [SerializeField] public WhispersOfTheSwarm whispersOfTheSwarm = new WhispersOfTheSwarm();
      [SerializeField] public HiveWound hiveWound = new HiveWound();
    }

    /// <summary>
    /// Five definitions, listed in AllEvents in declaration order.
    /// </summary>
    [Serializable]
    public class LowConditionEvents
    {
      [SerializeField] public ShameOfThePast shameOfThePast = new ShameOfThePast();
      [SerializeField] public LurkingHunger lurkingHunger = new LurkingHunger();
      [SerializeField] public EnoughFood enoughFood = new EnoughFood();
      [SerializeField] public NotEnoughFood notEnoughFood = new NotEnoughFood();
      [SerializeField] public BuriedTreasure buriedTreasure = new BuriedTreasure();
    }
    
    /// <summary>
    /// The largest holder. AllEvents lists every field in declaration order, so inserting a field
    /// here means inserting its line at the matching spot in the RARE block.
    /// </summary>
    [Serializable]
    public class RareEvents
    {
      [SerializeField] public MutatedAnimal mutatedAnimal = new MutatedAnimal();
      [SerializeField] public StrangeTree strangeTree = new StrangeTree();
      [SerializeField] public YSeeingBeyond ySeeingBeyond= new YSeeingBeyond();
      [SerializeField] public YSeeingBeyondBad ySeeingBeyondBad= new YSeeingBeyondBad();
      [SerializeField] public YSeeingBeyondGood ySeeingBeyondGood = new YSeeingBeyondGood();
      [SerializeField] public GSeeingBeyond gSeeingBeyond= new GSeeingBeyond();
      [SerializeField] public GSeeingBeyondBad gSeeingBeyondBad = new GSeeingBeyondBad();
      [SerializeField] public GSeeingBeyondGood gSeeingBeyondGood= new GSeeingBeyondGood();
      [SerializeField] public FallenExplorer fallenExplorer= new FallenExplorer();
      [SerializeField] public FallenExplorerContinuation fallenExplorerContinuation= new FallenExplorerContinuation();
      [SerializeField] public CopperFever copperFever = new CopperFever();
      [SerializeField] public FewExtraMinds fewExtraMinds = new FewExtraMinds();
      [SerializeField] public PathToKnowledge pathToKnowledge= new PathToKnowledge();
      [SerializeField] public GrowingStronger growingStronger = new GrowingStronger();
      [SerializeField] public SecretsOfTheOld secretsOfTheOld = new SecretsOfTheOld();
      [SerializeField] public ToHuntOrBeHunted toHuntOrBeHunted = new ToHuntOrBeHunted();
      [SerializeField] public Fireflies fireflies = new Fireflies();
      [SerializeField] public SubjectsOfTheBeast subjectsOfTheBeast = new SubjectsOfTheBeast();
      [SerializeField] public PurgingTheFear purgingTheFear = new PurgingTheFear();
      [SerializeField] public KingOfTheForest kingOfTheForest = new KingOfTheForest();
      [SerializeField] public MeansOfControl meansOfControl = new MeansOfControl();
      [SerializeField] public SkillAndPrecision skillAndPrecision = new SkillAndPrecision();
      [SerializeField] public WhatsLeftBehind whatsLeftBehind = new WhatsLeftBehind();
      [SerializeField] public CopperConcoctions copperConcoctions = new CopperConcoctions();
      [SerializeField] public FallingSkies fallingSkies = new FallingSkies();
      [SerializeField] public TheOrderOfStone theOrderOfStone = new TheOrderOfStone();
      [SerializeField] public FleshMap fleshMap = new FleshMap();
    }
    
    /// <summary>
    /// Four definitions, listed in AllEvents in declaration order.
    /// </summary>
    [Serializable]
    public class WeirdEvents
    {
      [SerializeField] public EvilInOurMidst evilInOurMidst = new EvilInOurMidst();
      [SerializeField] public EvilInOurMidstGood evilInOurMidstGood= new EvilInOurMidstGood();
      [SerializeField] public EvilInOurMidstBad evilInOurMidstBad= new EvilInOurMidstBad();
      [SerializeField] public NoEvilTooGreat noEvilTooGreat = new NoEvilTooGreat();
      
    }
    
    /// <summary>
    /// Three definitions, listed in AllEvents in declaration order.
    /// </summary>
    [Serializable]
    public class WeirdSpawnEvents
    {
      [SerializeField] public WeirdSpawnAct3 weirdSpawnAct3 = new WeirdSpawnAct3();
      [SerializeField] public WeirdSpawnAct4 weirdSpawnAct4= new WeirdSpawnAct4();
      [SerializeField] public WeirdSpawnAct5 weirdSpawnAct5 = new WeirdSpawnAct5();
      
    }
    /// <summary>
    /// Single-definition holder; its entry is the last element of AllEvents.
    /// </summary>
    [Serializable]
    public class Act5SpecialEvents
    {
      [SerializeField] public ComingBack comingBack = new ComingBack();
    }

    /// <summary>
    /// These holder fields are private and nothing outside the class reads them directly; the class
    /// exposes them only through AllEvents and EnabledEvents. SerializeField is what makes Unity
    /// persist them despite being private. The initialisers matter because AllEvents dereferences
    /// every holder.
    /// </summary>
    [SerializeField] private CropFarm cropFarm = new CropFarm();
    [SerializeField] private Disasters disasters = new Disasters();
    [SerializeField] private Fear fear = new Fear();
    [SerializeField] private HuntersHall huntersHall = new HuntersHall();
    [SerializeField] private MessyTent messyTent = new MessyTent();
    [SerializeField] private MysteriousWanderer mysteriousWanderer = new MysteriousWanderer();
    [SerializeField] private NewGroup newGroup = new NewGroup();
    [SerializeField] private OutpostEstablished outpostEstablished = new OutpostEstablished();
    [SerializeField] private Riots riots = new Riots();
    [SerializeField] private SpecialHunter specialHunter = new SpecialHunter();
    [SerializeField] private Tinkery tinkery = new Tinkery();
    [SerializeField] private YellowChainEvent1 yellowChainEvent1 = new YellowChainEvent1();
    [SerializeField] private Eclipse eclipse = new Eclipse();
    [SerializeField] private Flood flood = new Flood();
    [SerializeField] private InnerConflicts innerConflicts = new InnerConflicts();
    [SerializeField] private OpinionSpawn opinionSpawn = new OpinionSpawn();
    [SerializeField] private FactionSpawn factionSpawn = new FactionSpawn();
    [SerializeField] private CharacterTraitManipulation characterTraitManipulation = new CharacterTraitManipulation();
    [SerializeField] private LocustEvents locustEvents = new LocustEvents();
    [SerializeField] private LowConditionEvents lowConditionEvents = new LowConditionEvents();
    [SerializeField] private RareEvents rareEvents = new RareEvents();
    [SerializeField] private WeirdEvents weirdEvents = new WeirdEvents();
    [SerializeField] private WeirdSpawnEvents weirdSpawnEvents = new WeirdSpawnEvents();
    [SerializeField] private Act5SpecialEvents act5SpecialEvents = new Act5SpecialEvents();
    
    /// <summary>
    /// Builds a new array on every read, so writing into a returned array does not change what the
    /// next read gives. Each element must be convertible to EventDefinition for this initializer to
    /// compile. Only definitions listed here reach EnabledEvents and the category stats. A field
    /// added to a holder but not listed here stays inspector-only, and a null element makes
    /// EnabledEvents throw at IsEnabled.
    /// </summary>
    public EventDefinition[] AllEvents => new EventDefinition[]
    {
      //Category CROPFARM
      cropFarm.fillingCrops,
      
      //Disasters
      disasters.eclipseDisaster,
      disasters.eclipseDisasterEnd,
      disasters.floodDisaster,
      disasters.floodDisasterStage2,
      disasters.floodDisasterStage3,
      disasters.floodDisasterStage4,
      disasters.floodDisasterStage6,
      disasters.locustDisaster,
      disasters.locustDisasterEnd,
      disasters.plagueDisaster,
      disasters.plagueDisasterEnd,
      disasters.cataclysmDisaster,
      disasters.cataclysmDisasterEnd,
      disasters.secondEclipseDisaster,
      disasters.secondEclipseDisasterEnd,
      
      //Category FEAR
      fear.neuroticRumours,
      fear.toleranceDrops,
      
      //Category HUNTERS_HALL
      huntersHall.hunterHall1,
      
      //Category MESSY_TENT
      messyTent.messyTent1,
      messyTent.messyTent2,
      
      //Category MYSTERIOUS_WANDERER
      mysteriousWanderer.enoughStone,
      mysteriousWanderer.notEnoughStone,
      mysteriousWanderer.wandererArrives,
      
      //Category NEW_GROUP
      newGroup.newGroup1Event,
      newGroup.newGroup2Event,
      newGroup.newGroup3Event,
      
      //Category OUTPOST_ESTABLISHED
      outpostEstablished.outpost1.outpost1CopperOre, 
      outpostEstablished.outpost1.outpost1Relics,  
      outpostEstablished.outpost1.outpost1Stone,
      outpostEstablished.outpost2.outpost2CopperOre, 
      outpostEstablished.outpost2.outpost2Relics,  
      outpostEstablished.outpost2.outpost2Stone,
      outpostEstablished.outpost3.outpost3CopperOre, 
      outpostEstablished.outpost3.outpost3Relics,  
      outpostEstablished.outpost3.outpost3Stone,
      outpostEstablished.outpost4.outpost4CopperOre, 
      outpostEstablished.outpost4.outpost4Relics,  
      outpostEstablished.outpost4.outpost4Stone,
      outpostEstablished.outpost5.outpost5CopperOre, 
      outpostEstablished.outpost5.outpost5Relics,  
      outpostEstablished.outpost5.outpost5Stone,
      outpostEstablished.outpost6.outpost6CopperOre, 
      outpostEstablished.outpost6.outpost6Relics,  
      outpostEstablished.outpost6.outpost6Stone,
      
      //Category RIOT
      riots.panicEvent,
      riots.riotEvent,
      
      //Category SPECIAL_HUNTER
      specialHunter.specialHunter1,
      
      //Category TINKERY
      tinkery.disappointedTinkers,
      tinkery.foodForThough,
      tinkery.tinkersDelight,
      
      //Category YELLOW_CHAIN_EVENT_1
      yellowChainEvent1.aStrangeGift,
      yellowChainEvent1.dreamsOfYellow,
      yellowChainEvent1.nightOfTheOrangeRobes,
      yellowChainEvent1.persecutionOfTheWicked,
      yellowChainEvent1.theFirstSigns,
      yellowChainEvent1.theSignsAreEverywhere,
      yellowChainEvent1.yellowChasm,
      
      //Category_Eclipse_ChainEvents
      eclipse.offeringsToHorrorsChain.offeringsToHorrors,
      eclipse.offeringsToHorrorsChain.hungerStillLingers,
      eclipse.offeringsToHorrorsChain.wastedSacrifice,
      eclipse.offeringsToHorrorsChain.feastAndSatisfaction,
      
      //Category_FLOOD
      flood.greatDepthsChain.fromTheDepthsTheyCome,
      flood.greatDepthsChain.freeingTheWaters,
      flood.rainSicknessChain.fearOfTheWet,
      flood.rainSicknessChain.fragileLife,
      flood.gRainGrowthChain.gBlessedByTheRain,
      flood.gRainGrowthChain.gLostInTheGreen,
      flood.gRainGrowthChain.gHorrorsInGreen,
      flood.gRainGrowthChain.gTheGreenDeath,
      flood.gRainGrowthChain.gFadedGreenGlory,
      flood.gRainGrowthChain.gPlayingWithPoison,
      flood.yRainGrowthChain.yBlessedByTheRain,
      flood.yRainGrowthChain.yLostInTheYellow,
      flood.yRainGrowthChain.yHorrorsInYellow,
      flood.yRainGrowthChain.yTheYellowDeath,
      flood.yRainGrowthChain.yFadedYellowGlory,
      flood.yRainGrowthChain.yPlayingWithPoison,
      flood.twistedReflections,
      flood.spawnsOfMuck,
      flood.dripDripDrip,
      
      
      //Category_Inner_Conflict
      innerConflicts.religiousSchism.yellowGreen.start,
      innerConflicts.religiousSchism.yellowGreen.yellowWinFight,
      innerConflicts.religiousSchism.yellowGreen.greenWinFight,
      innerConflicts.religiousSchism.yellowGreen.greenEnd,
      innerConflicts.religiousSchism.yellowGreen.yellowEnd,
      innerConflicts.religiousSchism.yellowGreen.neutralEnd,
      innerConflicts.religiousSchism.yellowGreen.sanctityOfWork,
      innerConflicts.religiousSchism.yellowGreen.embracingTheBeast,
      innerConflicts.religiousSchism.yellowGreen.hatredMadeManifest,
      innerConflicts.religiousSchism.yellowGreen.painFromPassion,
      innerConflicts.religiousSchism.yellowGreen.hideYourFaith,
      innerConflicts.religiousSchism.yellowGreen.justEnoughAndNoMore,
      innerConflicts.religiousSchism.yellowGreen.marksOfShame,

      //Category_Opinion_Spawn
      opinionSpawn.greenYellowChoice,
      opinionSpawn.yellowGroupJoins,
      opinionSpawn.greenCost,
      opinionSpawn.freedomGroupJoins,
      opinionSpawn.controlCost,
      opinionSpawn.freedomControlChoice,
      opinionSpawn.protectionCost,
      opinionSpawn.improvementGroupJoins,
      opinionSpawn.protectionImprovementChoice,
      
      //Category_Faction_Spawn
      factionSpawn.yellowFactionSpawn,
      factionSpawn.greenFactionSpawn,
      factionSpawn.protectionFactionSpawn,
      factionSpawn.freedomFactionSpawn,
      factionSpawn.improvementFactionSpawn,
      factionSpawn.controlFactionSpawn,
      
      //Category_Character_Trait_Manipulation
      characterTraitManipulation.greenManipulation,
      characterTraitManipulation.yellowManipulation,
      characterTraitManipulation.protectionManipulation,
      characterTraitManipulation.freedomManipulation,
      characterTraitManipulation.improvementManipulation,
      characterTraitManipulation.controlManipulation,
      
      //Category LOCUST_EVENTS
      locustEvents.locustInfection,
      locustEvents.surgeryComplications,
      locustEvents.locustLarvae,
      locustEvents.locustHive,
      locustEvents.locustAttackGranary,
      locustEvents.locustFoodStolen,
      locustEvents.crawlingLocust,
      locustEvents.noPeaceInSleep,
      locustEvents.swarmStricken,
      locustEvents.callOfTheHive,
      locustEvents.hiveDefender,
      locustEvents.whispersOfTheSwarm,
      locustEvents.hiveWound,
      
      //Category LOW_CONDITION
      lowConditionEvents.shameOfThePast,
      lowConditionEvents.lurkingHunger,
      lowConditionEvents.enoughFood,
      lowConditionEvents.notEnoughFood,
      lowConditionEvents.buriedTreasure,
      
      //Category RARE
      rareEvents.mutatedAnimal,
      rareEvents.strangeTree,
      rareEvents.ySeeingBeyond,
      rareEvents.ySeeingBeyondBad,
      rareEvents.ySeeingBeyondGood,
      rareEvents.gSeeingBeyond,
      rareEvents.gSeeingBeyondBad,
      rareEvents.gSeeingBeyondGood,
      rareEvents.fallenExplorer,
      rareEvents.fallenExplorerContinuation,
      rareEvents.copperFever,
      rareEvents.fewExtraMinds,
      rareEvents.pathToKnowledge,
      rareEvents.growingStronger,
      rareEvents.secretsOfTheOld,
      rareEvents.toHuntOrBeHunted,
      rareEvents.fireflies,
      rareEvents.subjectsOfTheBeast,
      rareEvents.purgingTheFear,
      rareEvents.kingOfTheForest,
      rareEvents.meansOfControl,
      rareEvents.skillAndPrecision,
      rareEvents.whatsLeftBehind,
      rareEvents.copperConcoctions,
      rareEvents.fallingSkies,
      rareEvents.theOrderOfStone,
      rareEvents.fleshMap,
      
      //Category WEIRD
      weirdEvents.evilInOurMidst,
      weirdEvents.evilInOurMidstGood,
      weirdEvents.evilInOurMidstBad,
      weirdEvents.noEvilTooGreat,
      
      //Category WEIRD_SPAWN
      weirdSpawnEvents.weirdSpawnAct3,
      weirdSpawnEvents.weirdSpawnAct4,
      weirdSpawnEvents.weirdSpawnAct5,
      
      //Category_Act5_Special_Events
      act5SpecialEvents.comingBack
    };

    /// <summary>
    /// Static, so every EventDefinitions instance shares one logger, obtained once for this type.
    /// </summary>
    private static readonly RALVALOR.Core.Util.Logging.Logger Logger = LoggerFactory.GetLogger(typeof(EventDefinitions));

    /// <summary>
    /// Reads AllEvents afresh and returns a new List on every access, so callers that read it
    /// repeatedly pay the full walk each time. Where runs before Select, so only enabled events
    /// reach the ForcePause check. Cast performs a runtime check, and an element that does not
    /// implement IEventDefinition would raise InvalidCastException when ToList runs.
    /// </summary>
    public IList<IEventDefinition> EnabledEvents =>
      AllEvents.Where(d => d.IsEnabled).Select(evt =>
        {
          // This check runs once per enabled event on every access to EnabledEvents, so the same
          // warnings repeat each time. For example, with five enabled events of which two lack
          // ForcePause, each read logs two warnings and still returns all five.
          if (!evt.ForcePause)
          {
            // The warning is only reported: the event is not dropped or altered, and it stays in
            // the returned list.
            Logger.LogWarning($"Event {evt.Id} is enabled, but not force pause!");
          }

          // Returns the same element unchanged, so the Select exists only for the warning and
          // never alters which events the list contains.
          return evt;
        })
        .Cast<IEventDefinition>()
        .ToList();
    
    /// <summary>
    /// Writes the ids of the enabled, weighted events that match both inspector fields, category
    /// and type, to the debug log. It changes no state.
    /// </summary>
    public void LogSpecificEventCategoryStats()
    {
      // Goes through EnabledEvents, so disabled events are never counted, and every call logs that
      // property's ForcePause warnings again.
      var eventsOfCategory = EnabledEvents.Where(def =>
      {
        // The pattern match drops any definition that does not implement IWeightedEventDefinition,
        // whatever its category. Both comparisons must hold: an event with the right Category but
        // a different RegularEventType is excluded.
        if (def is IWeightedEventDefinition weighted && weighted.Category == category && weighted.RegularEventType == type)
        {
          return true;
        }

        return false;
      }).ToList();
      
      // The entire report goes into one builder, so it reaches the log as a single multi-line
      // entry rather than one entry per event.
      var sb = new StringBuilder();
      // The header carries the match count ahead of the ids. With three matches it ends in "(3)"
      // and three id lines follow; with none it ends in "(0)" and nothing follows.
      sb.AppendLine($"Event stats for {category} {type} ({eventsOfCategory.Count})");
      
      // Ids appear in EnabledEvents order, which is AllEvents order with disabled and non-matching
      // entries removed.
      eventsOfCategory.ForEach(def =>
        {
          sb.AppendLine($"{def.Id}");
        }
      );

      // Logged at debug level only. Whether it appears depends on the logger's configuration,
      // which this class does not set.
      Logger.LogDebug(sb.ToString());
    }
  }
}
