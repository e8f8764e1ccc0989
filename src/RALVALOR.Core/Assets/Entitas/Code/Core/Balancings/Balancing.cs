/*
 * Balancing is the Unity-serialized root of tuning data: game-over tick limits for each build
 * setting, plus one sub-balancing object per game area, each exposed through a read-only property.
 * Unity writes the private SerializeField fields from stored asset or Inspector data, so the
 * initializers only supply defaults for a fresh instance or for fields with no stored value. No
 * member here chooses among the tick limits or validates any value.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Acts;
using RALVALOR.Core.Balancings.Agents;
using RALVALOR.Core.Balancings.Agents.Fear;
using RALVALOR.Core.Balancings.Agents.Interactions;
using RALVALOR.Core.Balancings.Agents.Needs;
using RALVALOR.Core.Balancings.Agents.StopAgentInteractions;
using RALVALOR.Core.Balancings.Animals;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Balancings.Caravans;
using RALVALOR.Core.Balancings.CountableResources;
using RALVALOR.Core.Balancings.Death;
using RALVALOR.Core.Balancings.Disasters;
using RALVALOR.Core.Balancings.Factions;
using RALVALOR.Core.Balancings.GrowingResources;
using RALVALOR.Core.Balancings.InfluenceGain;
using RALVALOR.Core.Balancings.InnerConflicts;
using RALVALOR.Core.Balancings.Journeys;
using RALVALOR.Core.Balancings.MedicineEffects;
using RALVALOR.Core.Balancings.Messages.Events;
using RALVALOR.Core.Balancings.Monument;
using RALVALOR.Core.Balancings.Panic;
using RALVALOR.Core.Balancings.Philosophies;
using RALVALOR.Core.Balancings.Quadrants;
using RALVALOR.Core.Balancings.Riot;
using RALVALOR.Core.Balancings.Stability;
using RALVALOR.Core.Balancings.StartingChoice;
using RALVALOR.Core.Balancings.Tolerance;
using RALVALOR.Core.Balancings.TradeRoutes;
using RALVALOR.Core.Balancings.TribeGrowth;
using UnityEngine;

namespace RALVALOR.Core.Balancings
{
    /// <summary>
    /// Serializable lets Unity store this class inside a serialized object. Stored values are
    /// matched by field name, so renaming a private field makes Unity stop reading the value saved
    /// under the old name.
    /// </summary>
    [Serializable]
    public class Balancing
    {
        /// <summary>
        /// Header puts a "FullVersion" heading above this group in the Inspector. The full version
        /// has one limit each for editor, development, beta and production; all four share one
        /// default and can be tuned apart.
        /// </summary>
        [Header("FullVersion"), SerializeField] private int gameOverInTicksEditor = 24151;
        [SerializeField] private int gameOverInTicksDevelopment = 24151;
        [SerializeField] private int gameOverInTicksBeta = 24151;
        [SerializeField] private int gameOverInTicksProduction = 24151;

        /// <summary>
        /// Demo limits cover the same four build settings as the full version, with a lower shared
        /// default.
        /// </summary>
        [Header("Demo"), SerializeField] private int gameOverInTicksDemoEditor = 4400;
        [SerializeField] private int gameOverInTicksDemoDevelopment = 4400;
        [SerializeField] private int gameOverInTicksDemoBeta = 4400;
        [SerializeField] private int gameOverInTicksDemoProduction = 4400;
        
        /// <summary>
        /// Playtest has only three limits, with no beta variant, and the property block mirrors
        /// that with three getters.
        /// </summary>
        [Header("Playtest"), SerializeField] private int gameOverInTicksPlaytestEditor = 8882;
        [SerializeField] private int gameOverInTicksPlaytestDevelopment = 8882;
        [SerializeField] private int gameOverInTicksPlaytestProduction = 8882;

        /// <summary>
        /// Each area gets its own instance from its initializer, so a newly constructed Balancing
        /// starts with default sub-balancings rather than unset fields.
        /// </summary>
        [SerializeField] private ActsBalancing acts = new ActsBalancing();
        [SerializeField] private AgentBalancing agent = new AgentBalancing();
        /// <summary>
        /// Forest, mushrooms, poppies and toads share the GrowingResourceBalancing type but are
        /// four separate fields, so each keeps its own values.
        /// </summary>
        [SerializeField] private GrowingResourceBalancing forest = new GrowingResourceBalancing();
        [SerializeField] private GrowingResourceBalancing mushrooms = new GrowingResourceBalancing();
        [SerializeField] private GrowingResourceBalancing poppies = new GrowingResourceBalancing();
        [SerializeField] private GrowingResourceBalancing toads= new GrowingResourceBalancing();
        [SerializeField] private CountableResourcesBalancing countableResources = new CountableResourcesBalancing();
        [SerializeField] private AnimalsBalancing animals = new AnimalsBalancing();
        [SerializeField] private AgentInteractionBalancing agentInteractions = new AgentInteractionBalancing();
        [SerializeField] private StopInteractionsBalancing stopInteractions = new StopInteractionsBalancing();
        [SerializeField] private BasicTraitsBalancing basicTraits = new BasicTraitsBalancing();
        [SerializeField] private BuildingsBalancing buildings = new BuildingsBalancing();
        /// <summary>
        /// Placement definitions default to an empty list; the type is fully qualified because it
        /// lives in a Models namespace that is not imported above.
        /// </summary>
        [SerializeField] private List<Models.Buildings.BuildingsToPlace.BuildingToPlaceDefinition> buildingsToPlace = new List<Models.Buildings.BuildingsToPlace.BuildingToPlaceDefinition>();
        [SerializeField] private MovementBalancing movement = new MovementBalancing();
        [SerializeField] private TilesBalancing tiles = new TilesBalancing();
        [SerializeField] private AgentNeedsBalancing needs = new AgentNeedsBalancing();
        [SerializeField] private AgentFearBalancing agentFear = new AgentFearBalancing();
        [SerializeField] private EventsBalancing events = new EventsBalancing();
        [SerializeField] private TribeGrowthBalancing tribeGrowth = new TribeGrowthBalancing();
        [SerializeField] private PanicBalancing panic = new PanicBalancing();
        [SerializeField] private RiotBalancing riot = new RiotBalancing();
        [SerializeField] private PhilosophiesBalancing philosophies = new PhilosophiesBalancing();
        [SerializeField] private ToleranceBalancing tolerance = new ToleranceBalancing();
        [SerializeField] private StabilityBalancing stability = new StabilityBalancing();
        [SerializeField] private InfluenceGainBalancing influenceGain = new InfluenceGainBalancing();
        [SerializeField] private JourneyBalancing journey = new JourneyBalancing();
        [SerializeField] private MedicineDistributionBalancing medicineDistribution = new MedicineDistributionBalancing();
        [SerializeField] private QuadrantsBalancing quadrants = new QuadrantsBalancing();
        [SerializeField] private CaravansBalancing caravans = new CaravansBalancing();
        [SerializeField] private TradeRouteBalancing tradeRoutes = new TradeRouteBalancing();
        [SerializeField] private DeathBalancing death = new DeathBalancing();
        /// <summary>
        /// Fully qualified because Cohesion is not among the imported namespaces; inside this
        /// namespace the property can refer to it as Cohesion.CohesionBalancing.
        /// </summary>
        [SerializeField] private Balancings.Cohesion.CohesionBalancing cohesion = new Balancings.Cohesion.CohesionBalancing();
        [SerializeField] private FactionsBalancing factions = new FactionsBalancing();
        [SerializeField] private InnerConflictBalancing innerConflict = new InnerConflictBalancing();
        [SerializeField] private DisastersBalancing disasters = new DisastersBalancing();
        [SerializeField] private StartingChoiceBalancing startingChoice = new StartingChoiceBalancing();
        [SerializeField] private MonumentBalancing monument = new MonumentBalancing();

        /// <summary>
        /// Plain pass-through getters with no range check, so a zero or negative value entered in
        /// the Inspector reaches callers unchanged.
        /// </summary>
        public int GameOverInTicksEditor => gameOverInTicksEditor;
        public int GameOverInTicksDevelopment => gameOverInTicksDevelopment;
        public int GameOverInTicksBeta => gameOverInTicksBeta;
        public int GameOverInTicksProduction => gameOverInTicksProduction;

        public int GameOverInTicksDemoEditor => gameOverInTicksDemoEditor;
        public int GameOverInTicksDemoDevelopment => gameOverInTicksDemoDevelopment;
        public int GameOverInTicksDemoBeta => gameOverInTicksDemoBeta;
        public int GameOverInTicksDemoProduction => gameOverInTicksDemoProduction;
        
        public int GameOverInTicksPlaytestEditor => gameOverInTicksPlaytestEditor;
        public int GameOverInTicksPlaytestDevelopment => gameOverInTicksPlaytestDevelopment;
        public int GameOverInTicksPlaytestProduction => gameOverInTicksPlaytestProduction;

        /// <summary>
        /// Getters hand back the stored field values; the property order differs from the field
        /// order in places, and only the field order decides the Inspector layout.
        /// </summary>
        public ActsBalancing Acts => acts;
        public AgentBalancing Agent => agent;
        public GrowingResourceBalancing Forest => forest;
        public GrowingResourceBalancing Mushrooms => mushrooms;
        public GrowingResourceBalancing Poppies => poppies;
        public GrowingResourceBalancing Toads => toads;
        public Cohesion.CohesionBalancing Cohesion => cohesion;
        public CountableResourcesBalancing CountableResources => countableResources;
        public AnimalsBalancing Animals => animals;
        public AgentInteractionBalancing AgentInteractions => agentInteractions;
        public StopInteractionsBalancing StopInteractions => stopInteractions;
        public BasicTraitsBalancing BasicTraits => basicTraits;
        public BuildingsBalancing Buildings => buildings;
        public FactionsBalancing Factions => factions;
        /// <summary>
        /// Returns the stored list itself, so adding or removing entries through this property
        /// changes this Balancing's data.
        /// </summary>
        public List<Models.Buildings.BuildingsToPlace.BuildingToPlaceDefinition> BuildingsToPlace => buildingsToPlace;
        public MovementBalancing Movement => movement;
        public TilesBalancing Tiles => tiles;
        public AgentNeedsBalancing Needs => needs;
        public AgentFearBalancing AgentFear => agentFear;
        public EventsBalancing Events => events;
        public TribeGrowthBalancing TribeGrowth => tribeGrowth;
        public PanicBalancing Panic => panic;
        public RiotBalancing Riot => riot;
        public PhilosophiesBalancing Philosophies => philosophies;
        public ToleranceBalancing Tolerance => tolerance;
        public StabilityBalancing Stability => stability;
        public InfluenceGainBalancing InfluenceGain => influenceGain;
        public JourneyBalancing Journey => journey;
        public MedicineDistributionBalancing MedicineDistribution => medicineDistribution;
        public QuadrantsBalancing Quadrants => quadrants;
        public CaravansBalancing Caravans => caravans;
        public TradeRouteBalancing TradeRoutes => tradeRoutes;
        public DeathBalancing Death => death;
        public InnerConflictBalancing InnerConflict => innerConflict;
        public DisastersBalancing Disasters => disasters;
        public MonumentBalancing Monument => monument;
        public StartingChoiceBalancing StartingChoice => startingChoice;
    }
}
