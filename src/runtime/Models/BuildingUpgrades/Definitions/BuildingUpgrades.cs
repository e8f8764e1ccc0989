/*
 * Keeps one serialized instance of each building upgrade node and exposes the enabled ones as a
 * single list through Nodes. Each field starts with its own instance, so a node's constructor
 * defaults, such as its tier, hold until serialized data replaces them. Nodes is rebuilt on every
 * read from a fixed array that names each field. It drops nodes whose IsEnabled is false and
 * returns a fresh list, so callers never alter the stored set. A node appears in Nodes only when
 * it has both a field here and an entry in that array; a field by itself is not enough.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.Beacon;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.CopperFurnace;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.CopperOreMine;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.CropFarm;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.Excavation;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.ExplorerPlatform;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.HuntersHall;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.LumberCamp;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.MedicineFarm;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.SpiritLodge;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.StonePit;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.Tent;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.TheFire;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions.Nodes.Tinkery;
using UnityEngine;

namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions
{
    [System.Serializable]
    public class BuildingUpgrades
    {
        /// <summary>
        /// Each read allocates a new array and a new list, so reading Nodes inside a loop rebuilds
        /// it every time. Entries follow the array order, which groups them by building, and any
        /// disabled node is left out. The Cast is needed because
        /// List&lt;BuildingUpgradeDefinition&gt; cannot be assigned to
        /// IList&lt;IBuildingUpgradeDefinition&gt;: list types are invariant, so each element is
        /// converted to the interface before ToList.
        /// </summary>
        public IList<IBuildingUpgradeDefinition> Nodes =>
            new BuildingUpgradeDefinition[]
                {
                    beacon2EconomicalFlame,
                    beacon3BrighterBeacon,
                    
                    copperFurnace3LeatherGloves,
                    copperFurnace4BetterBellows,
                    
                    copperOreMine3FireSplitting,
                    copperOreMine4MineCarts,
                    
                    cropFarm2Range,
                    cropFarm2MoreFarmHands,
                    cropFarm4CopperScythes,
                    cropField3CropRotation,
                    
                    medicineFarm1QuickGrowth,
                    medicineFarm3ImprovedLacing,
                    medicineFarm4Distillers,
                    
                    excavation3SupportBeams,
                    excavation4MappingTools,
                    
                    explorerPlatform1ChargingTheShadows,
                    explorerPlatform2LastingTorches,
                    
                    huntersHall1BoneKnives,
                    huntersHall2SwiftStalkers,

                    lumberCamp1SharperAxes,
                    lumberCamp2Forestry,
                    lumberCamp3WoodSplitters,
                    lumberCamp4CopperSaws,
                    
                    spiritLodge2PowerfulVisions,
                    spiritLodge4RitualMasks,
                    spiritLodge4AllThoseColors,
                    
                    stonePit1MoreMasons,
                    stonePit2Crowbars,
                    
                    tent2HayBeds,
                    
                    theFire2BrighterFire,
                    theFire3FarShine,
                    
                    tinkery1PairTinkering,
                    tinkery2ImprovedTools,
                    tinkery3InfluentialInventions,
                    tinkery4MeasuringTools
                }
                .Where(d => d.IsEnabled)
                .Cast<IBuildingUpgradeDefinition>()
                .ToList();

        /// <summary>
        /// Unity fills this initializer-created instance with serialized values. A value missing
        /// from the serialized data keeps the default set by the field initializers and constructor
        /// of the node's class.
        /// </summary>
        [SerializeField]
        private Beacon2EconomicalFlame beacon2EconomicalFlame = new Beacon2EconomicalFlame();

        [SerializeField]
        private Beacon3BrighterBeacon beacon3BrighterBeacon = new Beacon3BrighterBeacon();

        [SerializeField]
        private CopperFurnace3LeatherGloves copperFurnace3LeatherGloves = new CopperFurnace3LeatherGloves();

        [SerializeField]
        private CopperFurnace4BetterBellows copperFurnace4BetterBellows = new CopperFurnace4BetterBellows();

        [SerializeField]
        private CopperOreMine3FireSplitting copperOreMine3FireSplitting = new CopperOreMine3FireSplitting();

        [SerializeField]
        private CopperOreMine4MineCarts copperOreMine4MineCarts = new CopperOreMine4MineCarts();

        [SerializeField]
        private CropFarm2Range cropFarm2Range = new CropFarm2Range();

        [SerializeField]
        private CropFarm2MoreFarmHands cropFarm2MoreFarmHands = new CropFarm2MoreFarmHands();

        [SerializeField]
        private CropFarm4CopperScythes cropFarm4CopperScythes = new CropFarm4CopperScythes();

        /// <summary>
        /// This node is listed with the crop farm nodes in Nodes, but that placement does not set
        /// what it belongs to. Its Category comes from its own class, as for every node, because
        /// Category is abstract in the base.
        /// </summary>
        [SerializeField]
        private CropField3CropRotation cropField3CropRotation = new CropField3CropRotation();

        [SerializeField]
        private MedicineFarm1QuickGrowth medicineFarm1QuickGrowth = new MedicineFarm1QuickGrowth();

        [SerializeField]
        private MedicineFarm3ImprovedLacing medicineFarm3ImprovedLacing = new MedicineFarm3ImprovedLacing();

        [SerializeField]
        private MedicineFarm4Distillers medicineFarm4Distillers = new MedicineFarm4Distillers();

        [SerializeField]
        private Excavation3SupportBeams excavation3SupportBeams = new Excavation3SupportBeams();

        [SerializeField]
        private Excavation4MappingTools excavation4MappingTools = new Excavation4MappingTools();

        /// <summary>
        /// The two explorer platform nodes are the only types for which HasLore returns false.
        /// </summary>
        [SerializeField]
        private ExplorerPlatform1ChargingTheShadows explorerPlatform1ChargingTheShadows =
            new ExplorerPlatform1ChargingTheShadows();

        [SerializeField]
        private ExplorerPlatform2LastingTorches explorerPlatform2LastingTorches = new ExplorerPlatform2LastingTorches();

        [SerializeField]
        private HuntersHall1BoneKnives huntersHall1BoneKnives = new HuntersHall1BoneKnives();

        [SerializeField]
        private HuntersHall2SwiftStalkers huntersHall2SwiftStalkers = new HuntersHall2SwiftStalkers();

        [SerializeField]
        private LumberCamp1SharperAxes lumberCamp1SharperAxes = new LumberCamp1SharperAxes();

        [SerializeField]
        private LumberCamp2Forestry lumberCamp2Forestry = new LumberCamp2Forestry();

        [SerializeField]
        private LumberCamp3WoodSplitters lumberCamp3WoodSplitters = new LumberCamp3WoodSplitters();

        [SerializeField]
        private LumberCamp4CopperSaws lumberCamp4CopperSaws = new LumberCamp4CopperSaws();

        [SerializeField]
        private SpiritLodge2PowerfulVisions spiritLodge2PowerfulVisions = new SpiritLodge2PowerfulVisions();

        /// <summary>
        /// Two spirit lodge nodes share the 4 in their names. Each has its own field and its own
        /// entry in Nodes, so both are listed and neither replaces the other.
        /// </summary>
        [SerializeField]
        private SpiritLodge4RitualMasks spiritLodge4RitualMasks = new SpiritLodge4RitualMasks();

        [SerializeField]
        private SpiritLodge4AllThoseColors spiritLodge4AllThoseColors = new SpiritLodge4AllThoseColors();

        [SerializeField]
        private StonePit1MoreMasons stonePit1MoreMasons = new StonePit1MoreMasons();

        [SerializeField]
        private StonePit2Crowbars stonePit2Crowbars = new StonePit2Crowbars();

        [SerializeField]
        private Tent2HayBeds tent2HayBeds = new Tent2HayBeds();

        [SerializeField]
        private TheFire2BrighterFire theFire2BrighterFire = new TheFire2BrighterFire();

        [SerializeField]
        private TheFire3FarShine theFire3FarShine = new TheFire3FarShine();

        [SerializeField]
        private Tinkery1PairTinkering tinkery1PairTinkering = new Tinkery1PairTinkering();

        [SerializeField]
        private Tinkery2ImprovedTools tinkery2ImprovedTools = new Tinkery2ImprovedTools();

        [SerializeField]
        private Tinkery3InfluentialInventions tinkery3InfluentialInventions = new Tinkery3InfluentialInventions();

        /// <summary>
        /// The number in a node's name does not set its tier. This class sets no tier, so it stays
        /// at the base Tier1, while TheFire3FarShine sets Tier3 in its constructor.
        /// </summary>
        [SerializeField]
        private Tinkery4MeasuringTools tinkery4MeasuringTools = new Tinkery4MeasuringTools();
    }
}
