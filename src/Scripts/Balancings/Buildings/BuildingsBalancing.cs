/*
 * Groups the balancing settings of every building type into one serializable container, with one
 * field and one read-only property per building. Each field is created by its initializer, so a
 * new container holds no null entries even before serialized values are applied. The getters
 * return those fields directly. Green, red and yellow medicine farms reuse the single
 * MedicineFarmBalancing type as three independent fields that can hold different values.
 */
using System;
using RALVALOR.Core.Balancings.Buildings.Beacon;
using RALVALOR.Core.Balancings.Buildings.CopperFurnace;
using RALVALOR.Core.Balancings.Buildings.CopperOreMine;
using RALVALOR.Core.Balancings.Buildings.CropFarm;
using RALVALOR.Core.Balancings.Buildings.CropField;
using RALVALOR.Core.Balancings.Buildings.Excavation;
using RALVALOR.Core.Balancings.Buildings.ExplorerPlatform;
using RALVALOR.Core.Balancings.Buildings.FloodBarrier;
using RALVALOR.Core.Balancings.Buildings.Granary;
using RALVALOR.Core.Balancings.Buildings.MedicineFarm;
using RALVALOR.Core.Balancings.Buildings.HuntersHall;
using RALVALOR.Core.Balancings.Buildings.LumberCamp;
using RALVALOR.Core.Balancings.Buildings.OutpostFire;
using RALVALOR.Core.Balancings.Buildings.ShepherdsGateway;
using RALVALOR.Core.Balancings.Buildings.SpiritLodge;
using RALVALOR.Core.Balancings.Buildings.StockPile;
using RALVALOR.Core.Balancings.Buildings.StonePit;
using RALVALOR.Core.Balancings.Buildings.Tent;
using RALVALOR.Core.Balancings.Buildings.TheFire;
using RALVALOR.Core.Balancings.Buildings.Tinkery;
using RALVALOR.Core.Balancings.Buildings.TradePost;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings
{
    /// <summary>
    /// Serializable, so the whole set of building settings can be stored as a single serialized
    /// field of whatever holds it.
    /// </summary>
    [Serializable]
    public class BuildingsBalancing
    {
        /// <summary>
        /// The inline initializer gives a default BeaconBalancing; every field below follows the
        /// same pattern, so no entry starts out null.
        /// </summary>
        [UnityEngine.SerializeField]
        private BeaconBalancing beacon = new BeaconBalancing();
        
        [UnityEngine.SerializeField]
        private CopperFurnaceBalancing copperFurnace = new CopperFurnaceBalancing();
        
        [UnityEngine.SerializeField]
        private CropFarmBalancing cropFarm = new CropFarmBalancing();
        
        [UnityEngine.SerializeField]
        private CopperOreMineBalancing copperOreMine = new CopperOreMineBalancing();
        
        [UnityEngine.SerializeField]
        private CropFieldBalancing cropField = new CropFieldBalancing();
        
        [UnityEngine.SerializeField]
        private ExcavationBalancing excavation = new ExcavationBalancing();
        
        [UnityEngine.SerializeField]
        private ExplorerPlatformBalancing explorerPlatform = new ExplorerPlatformBalancing();
        
        [UnityEngine.SerializeField]
        private FloodBarrierBalancing floodBarrier = new FloodBarrierBalancing();
        
        [UnityEngine.SerializeField]
        private GranaryBalancing granary = new GranaryBalancing();
        
        /// <summary>
        /// This is the first of three MedicineFarmBalancing fields; the green, red and yellow
        /// entries are separate objects, so editing one leaves the others unchanged.
        /// </summary>
        [UnityEngine.SerializeField]
        private MedicineFarmBalancing greenMedicineFarm = new MedicineFarmBalancing();
        
        [UnityEngine.SerializeField]
        private HuntersHallBalancing huntersHall = new HuntersHallBalancing();
        
        [UnityEngine.SerializeField]
        private ShepherdsGatewayBalancing shepherdsGateway = new ShepherdsGatewayBalancing();
        
        [UnityEngine.SerializeField]
        private LumberCampBalancing lumberCamp = new LumberCampBalancing();
        
        [UnityEngine.SerializeField]
        private OutpostFireBalancing outpostFire = new OutpostFireBalancing();
        
        /// <summary>
        /// Same type as greenMedicineFarm and yellowMedicineFarm, but a distinct instance with its
        /// own serialized values.
        /// </summary>
        [UnityEngine.SerializeField]
        private MedicineFarmBalancing redMedicineFarm = new MedicineFarmBalancing();
        
        [UnityEngine.SerializeField]
        private SpiritLodgeBalancing spiritLodge = new SpiritLodgeBalancing();

        /// <summary>
        /// The field and its property use the Stockpile spelling, while the imported namespace is
        /// spelled StockPile.
        /// </summary>
        [UnityEngine.SerializeField]
        private StockpileBalancing stockpile = new StockpileBalancing();
        
        [UnityEngine.SerializeField]
        private StonePitBalancing stonePit = new StonePitBalancing();
        
        [UnityEngine.SerializeField]
        private TentBalancing tent = new TentBalancing();
        
        [UnityEngine.SerializeField]
        private TheFireBalancing theFire = new TheFireBalancing();
        
        [UnityEngine.SerializeField]
        private TinkeryBalancing tinkery = new TinkeryBalancing();
        
        [UnityEngine.SerializeField]
        private TradePostBalancing tradePost = new TradePostBalancing();
        
        [UnityEngine.SerializeField]
        private MedicineFarmBalancing yellowMedicineFarm = new MedicineFarmBalancing();

        /// <summary>
        /// Each getter returns its field without any computation or modification, so callers read
        /// the serialized settings for that building directly.
        /// </summary>
        public BeaconBalancing Beacon => beacon;

        public CopperFurnaceBalancing CopperFurnace => copperFurnace;

        public CopperOreMineBalancing CopperOreMine => copperOreMine;

        public CropFarmBalancing CropFarm => cropFarm;

        public CropFieldBalancing CropField => cropField;

        public ExcavationBalancing Excavation => excavation;

        public ExplorerPlatformBalancing ExplorerPlatform => explorerPlatform;

        public FloodBarrierBalancing FloodBarrier => floodBarrier;

        public GranaryBalancing Granary => granary;

        /// <summary>
        /// The GreenMedicineFarm, RedMedicineFarm and YellowMedicineFarm properties all return
        /// MedicineFarmBalancing, so the type alone cannot tell them apart; the property name
        /// selects the colour.
        /// </summary>
        public MedicineFarmBalancing GreenMedicineFarm => greenMedicineFarm;

        public HuntersHallBalancing HuntersHall => huntersHall;

        public ShepherdsGatewayBalancing ShepherdsGateway => shepherdsGateway;

        public LumberCampBalancing LumberCamp => lumberCamp;

        public OutpostFireBalancing OutpostFire => outpostFire;

        public MedicineFarmBalancing RedMedicineFarm => redMedicineFarm;

        public SpiritLodgeBalancing SpiritLodge => spiritLodge;

        public StockpileBalancing Stockpile => stockpile;

        public StonePitBalancing StonePit => stonePit;

        public TentBalancing Tent => tent;

        public TheFireBalancing TheFire => theFire;

        public TinkeryBalancing Tinkery => tinkery;

        public TradePostBalancing TradePost => tradePost;

        /// <summary>
        /// This is the third medicine farm entry; nothing in this class maps a colour or building
        /// type to a field, so callers must choose the property themselves.
        /// </summary>
        public MedicineFarmBalancing YellowMedicineFarm => yellowMedicineFarm;
    }
}
