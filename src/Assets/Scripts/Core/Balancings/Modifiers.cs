/*
 * Gathers every gameplay modifier group (agents, tolerance, stability, cohesion, resources,
 * buildings, growth, panic, riot, upgrades, light, journeys, graphics, caravans, trade routes,
 * death, conflicts, messages, tiles, philosophies, quadrants and herds) into one serializable
 * object. Each group is held in a private serialized field and exposed through a getter-only
 * property, so the Unity serializer reads and writes the fields while other code reads the groups
 * through the properties. Field initializers give a newly constructed instance a non-null group
 * for every domain. Other code reaches a value by going through a group property, such as
 * Tolerance or Tiles, to the computed values that group holds.
 */
using System;
using RALVALOR.Core.Balancings.Agents;
using RALVALOR.Core.Balancings.Animals;
using RALVALOR.Core.Balancings.BuildingUpgrades;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Balancings.Caravans;
using RALVALOR.Core.Balancings.CountableResources;
using RALVALOR.Core.Balancings.Death;
using RALVALOR.Core.Balancings.GrowingResources;
using RALVALOR.Core.Balancings.Graphics;
using RALVALOR.Core.Balancings.InfluenceGain;
using RALVALOR.Core.Balancings.InnerConflicts;
using RALVALOR.Core.Balancings.Journeys;
using RALVALOR.Core.Balancings.Light;
using RALVALOR.Core.Balancings.Messages;
using RALVALOR.Core.Balancings.Panic;
using RALVALOR.Core.Balancings.Philosophies;
using RALVALOR.Core.Balancings.Quadrants;
using RALVALOR.Core.Balancings.Riot;
using RALVALOR.Core.Balancings.Tiles;
using RALVALOR.Core.Balancings.Tolerance;
using RALVALOR.Core.Balancings.TradeRoutes;
using RALVALOR.Core.Balancings.TribeGrowth;
using RALVALOR.Core.Balancings.SpiritualUpgrades;
using RALVALOR.Core.Balancings.Stability;
using RALVALOR.Core.Balancings.Cohesion;
using UnityEngine;

namespace RALVALOR.Core.Balancings
{
  /// <summary>
  /// Serializable so it can be nested inside another serialized Unity object. Each field's data is
  /// then edited and stored along with that object. No setters exist, so callers cannot swap out a
  /// whole group. They can only read or act on the members of the group they are given.
  /// </summary>
  [Serializable]
  public class Modifiers
  {
    /// <summary>
    /// Each property is expression-bodied and returns its backing field directly. Reading a group
    /// adds no logic of its own, and any computation lives inside the group types.
    /// </summary>
    public AgentModifiers Agent => agent;
    public ToleranceModifiers Tolerance => tolerance;
    public StabilityModifiers Stability => stability;
    public CohesionModifiers Cohesion => cohesion;
    public CountableResourcesModifiers CountableResources => countableResources;
    public GrowingResourcesModifiers GrowingResources => growingResources;
    public InfluenceGainModifiers InfluenceGain => influenceGain;
    public BuildingsModifiers Buildings => buildings;
    public TribeGrowthModifiers TribeGrowth => tribeGrowth;
    public PanicModifiers Panic => panic;
    public RiotModifiers Riot => riot;
    public BuildingUpgradesModifiers BuildingUpgrades => buildingUpgrades;
    public SpiritualUpgradesModifiers SpiritualUpgrades => spiritualUpgrades;
    public LightModifiers Light => light;
    public JourneyModifiers Journey => journey;
    public GraphicsProfilesModifiers GraphicsProfiles => graphicsProfiles;
    public CaravansModifiers Caravans => caravans;
    public TradeRouteModifiers TradeRoute => tradeRoute;
    public DeathModifiers Death => death;
    public InnerConflictsModifiers InnerConflicts => innerConflicts;
    public MessagesModifiers Messages => messages;
    public TileModifiers Tiles => tiles;
    public PhilosophiesModifiers Philosophies => philosophies;
    public QuadrantsModifiers Quadrants => quadrants;
    public HerdModifiers Herd => herd;

    /// <summary>
    /// Private but marked SerializeField, so Unity stores it while code outside the class goes
    /// through the matching property. The inline initializer means the group is never null after
    /// construction.
    /// </summary>
    [SerializeField]
    private AgentModifiers agent = new AgentModifiers();

    [SerializeField]
    private ToleranceModifiers tolerance = new ToleranceModifiers();

    [SerializeField]
    private StabilityModifiers stability = new StabilityModifiers();

    [SerializeField]
    private CountableResourcesModifiers countableResources = new CountableResourcesModifiers();

    [SerializeField]
    private GrowingResourcesModifiers growingResources = new GrowingResourcesModifiers();

    [SerializeField]
    private InfluenceGainModifiers influenceGain = new InfluenceGainModifiers();

    [SerializeField]
    private BuildingsModifiers buildings = new BuildingsModifiers();

    [SerializeField]
    private TribeGrowthModifiers tribeGrowth = new TribeGrowthModifiers();

    [SerializeField]
    private PanicModifiers panic = new PanicModifiers();

    [SerializeField]
    private RiotModifiers riot = new RiotModifiers();

    [SerializeField]
    private BuildingUpgradesModifiers buildingUpgrades = new BuildingUpgradesModifiers();

    [SerializeField]
    private SpiritualUpgradesModifiers spiritualUpgrades = new SpiritualUpgradesModifiers();

    [SerializeField]
    private LightModifiers light = new LightModifiers();

    [SerializeField]
    private JourneyModifiers journey = new JourneyModifiers();

    [SerializeField]
    private GraphicsProfilesModifiers graphicsProfiles = new GraphicsProfilesModifiers();

    [SerializeField]
    private CaravansModifiers caravans = new CaravansModifiers();

    [SerializeField]
    private TradeRouteModifiers tradeRoute = new TradeRouteModifiers();

    [SerializeField]
    private DeathModifiers death = new DeathModifiers();

    /// <summary>
    /// Declared here, after death, even though its property is listed near the top. The inspector
    /// follows field order, so cohesion appears in this later position.
    /// </summary>
    [SerializeField]
    private CohesionModifiers cohesion = new CohesionModifiers();

    [SerializeField]
    private InnerConflictsModifiers innerConflicts = new InnerConflictsModifiers();

    [SerializeField]
    private MessagesModifiers messages = new MessagesModifiers();

    [SerializeField]
    private TileModifiers tiles = new TileModifiers();

    [SerializeField]
    private PhilosophiesModifiers philosophies = new PhilosophiesModifiers();

    [SerializeField]
    private QuadrantsModifiers quadrants = new QuadrantsModifiers();

    [SerializeField]
    private HerdModifiers herd = new HerdModifiers();
  }
}
