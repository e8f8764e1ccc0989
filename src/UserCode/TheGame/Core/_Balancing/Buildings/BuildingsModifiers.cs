/*
 * Groups one modifier object per building type into a single serializable container, plus shared
 * sets for all buildings and for all medicine farms. Every entry is a private serialized field
 * created by its initializer. Each is exposed through a read-only getter that returns that same
 * instance, so callers read and edit modifiers in place rather than swapping them. Where their
 * constructors are shown, each per-building type passes its own BuildingType to its base. So the
 * instance created here is what binds, for example, stonePit to BuildingType.StonePit.
 */
namespace RALVALOR.Core.Balancings.Buildings
{
    /// <summary>
    /// Marked serializable so the whole set can be stored as one nested value. The SerializeField
    /// attributes on the private fields let the serializer read and write them, while code sees
    /// only the getters.
    /// </summary>
    [System.Serializable]
    public class BuildingsModifiers
    {
        public AllBuildingsModifiers AllBuildings => allBuildings;

        /// <summary>
        /// The medicine farm entries are split: AllMedicineFarms here, and GreenMedicineFarm,
        /// RedMedicineFarm and YellowMedicineFarm below, each from its own MedicineFarm
        /// sub-namespace.
        /// </summary>
        public MedicineFarm.AllMedicineFarmsModifiers AllMedicineFarms => allMedicineFarms;

        public Beacon.BeaconModifiers Beacon => beacon;

        public OutpostFire.OutpostFireModifiers OutpostFire => outpostFire;

        public CropFarm.CropFarmModifiers CropFarm => cropFarm;

        public CropField.CropFieldModifiers CropField => cropField;

        public Excavation.ExcavationModifiers Excavation => excavation;

        public ExplorerPlatform.ExplorerPlatformModifiers ExplorerPlatform => explorerPlatform;

        public FloodBarrier.FloodBarrierModifiers FloodBarrier => floodBarrier;

        public Granary.GranaryModifiers Granary => granary;

        public MedicineFarm.Green.GreenMedicineFarmModifiers GreenMedicineFarm => greenMedicineFarm;

        public HuntersHall.HuntersHallModifiers HuntersHall => huntersHall;

        public ShepherdsGateway.ShepherdsGatewayModifiers ShepherdsGateway => shepherdsGateway;

        public LumberCamp.LumberCampModifiers LumberCamp => lumberCamp;

        public MedicineFarm.Red.RedMedicineFarmModifiers RedMedicineFarm => redMedicineFarm;

        public SpiritLodge.SpiritLodgeModifiers SpiritLodge => spiritLodge;

        /// <summary>
        /// The namespace is spelled StockPile while the property and type are spelled Stockpile,
        /// and both must match the StockpileModifiers declaration.
        /// </summary>
        public StockPile.StockpileModifiers Stockpile => stockpile;

        public StonePit.StonePitModifiers StonePit => stonePit;

        public Tent.TentModifiers Tent => tent;

        /// <summary>
        /// Exposed as the concrete TheFireModifiers, so callers reach its light emission and
        /// wood-burning values without a cast.
        /// </summary>
        public TheFire.TheFireModifiers TheFire => theFire;

        public Tinkery.TinkeryModifiers Tinkery => tinkery;

        public MedicineFarm.Yellow.YellowMedicineFarmModifiers YellowMedicineFarm => yellowMedicineFarm;

        public TradePost.TradePostModifiers TradePost => tradePost;

        public CopperOreMine.CopperOreMineModifiers CopperOreMine => copperOreMine;
        
        public CopperFurnace.CopperFurnaceModifiers CopperFurnace => copperFurnace;

        /// <summary>
        /// Each field initializer runs when the container is constructed, so a container made in
        /// code holds no null entry. Values loaded by the serializer then overwrite these fields.
        /// </summary>
        [UnityEngine.SerializeField]
        private AllBuildingsModifiers allBuildings = new AllBuildingsModifiers();

        [UnityEngine.SerializeField]
        private MedicineFarm.AllMedicineFarmsModifiers allMedicineFarms = new MedicineFarm.AllMedicineFarmsModifiers();

        [UnityEngine.SerializeField]
        private Beacon.BeaconModifiers beacon = new Beacon.BeaconModifiers();
        
        [UnityEngine.SerializeField]
        private OutpostFire.OutpostFireModifiers outpostFire = new OutpostFire.OutpostFireModifiers();

        [UnityEngine.SerializeField]
        private CropFarm.CropFarmModifiers cropFarm = new CropFarm.CropFarmModifiers();

        [UnityEngine.SerializeField]
        private CropField.CropFieldModifiers cropField = new CropField.CropFieldModifiers();

        [UnityEngine.SerializeField]
        private Excavation.ExcavationModifiers excavation = new Excavation.ExcavationModifiers();

        [UnityEngine.SerializeField]
        private ExplorerPlatform.ExplorerPlatformModifiers explorerPlatform = new ExplorerPlatform.ExplorerPlatformModifiers();

        [UnityEngine.SerializeField]
        private FloodBarrier.FloodBarrierModifiers floodBarrier = new FloodBarrier.FloodBarrierModifiers();

        [UnityEngine.SerializeField]
        private Granary.GranaryModifiers granary = new Granary.GranaryModifiers();

        [UnityEngine.SerializeField]
        private MedicineFarm.Green.GreenMedicineFarmModifiers greenMedicineFarm = new MedicineFarm.Green.GreenMedicineFarmModifiers();

        [UnityEngine.SerializeField]
        private HuntersHall.HuntersHallModifiers huntersHall = new HuntersHall.HuntersHallModifiers();

        [UnityEngine.SerializeField]
        private ShepherdsGateway.ShepherdsGatewayModifiers shepherdsGateway = new ShepherdsGateway.ShepherdsGatewayModifiers();

        [UnityEngine.SerializeField]
        private LumberCamp.LumberCampModifiers lumberCamp = new LumberCamp.LumberCampModifiers();

        [UnityEngine.SerializeField]
        private MedicineFarm.Red.RedMedicineFarmModifiers redMedicineFarm = new MedicineFarm.Red.RedMedicineFarmModifiers();
        
        [UnityEngine.SerializeField]
        private SpiritLodge.SpiritLodgeModifiers spiritLodge = new SpiritLodge.SpiritLodgeModifiers();

        /// <summary>
        /// Constructing this field runs the StockpileModifiers constructor, which also builds its
        /// StockpileTaskModifiers and thereby the task's modification sets for
        /// BuildingType.Stockpile.
        /// </summary>
        [UnityEngine.SerializeField]
        private StockPile.StockpileModifiers stockpile = new StockPile.StockpileModifiers();

        [UnityEngine.SerializeField]
        private StonePit.StonePitModifiers stonePit = new StonePit.StonePitModifiers();

        /// <summary>
        /// TentModifiers carries a fear gain and a nested sleeping task whose modification set is
        /// created on first read rather than here.
        /// </summary>
        [UnityEngine.SerializeField]
        private Tent.TentModifiers tent = new Tent.TentModifiers();

        [UnityEngine.SerializeField]
        private TheFire.TheFireModifiers theFire = new TheFire.TheFireModifiers();

        [UnityEngine.SerializeField]
        private Tinkery.TinkeryModifiers tinkery = new Tinkery.TinkeryModifiers();

        [UnityEngine.SerializeField]
        private MedicineFarm.Yellow.YellowMedicineFarmModifiers yellowMedicineFarm = new MedicineFarm.Yellow.YellowMedicineFarmModifiers();

        [UnityEngine.SerializeField]
        private TradePost.TradePostModifiers tradePost = new TradePost.TradePostModifiers();

        [UnityEngine.SerializeField]
        private CopperOreMine.CopperOreMineModifiers copperOreMine = new CopperOreMine.CopperOreMineModifiers();

        [UnityEngine.SerializeField]
        private CopperFurnace.CopperFurnaceModifiers copperFurnace = new CopperFurnace.CopperFurnaceModifiers();
    }
}
