/*
 * Gathers 23 typed building repositories and an id counter behind one object, so a whole game
 * state can be cleared, loaded or saved with a single call. Read copies nextId out of GameData and
 * then lets each repository pull its own list from data.buildings. Write does the reverse, pushing
 * the counter and every repository's contents back into the same fields. RemoveAll empties every
 * repository but keeps the counter. The three methods visit the repositories in the same order,
 * and the repositories share no state, so each reads and writes only its own field.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
    public class BuildingRepository : IBuildingRepository
    {
        /// <summary>
        /// Starts at 1 for a state that was never loaded. Read overwrites it with the saved value,
        /// so a save holding nextId 42 gives NextId 42, and Write stores it back. Nothing in this
        /// class increments it, so handing out new ids is left to the code that uses NextId.
        /// </summary>
        public int NextId { get; set; } = 1;
        /// <summary>
        /// Each repository is made once with this object and is get-only, so RemoveAll, Read and
        /// Write always act on these same instances. A new building type must be added here and in
        /// all three methods by hand, or it will be skipped when clearing, loading or saving.
        /// </summary>
        public IBeaconRepository Beacons { get; } = new BeaconRepository();
        public ICopperFurnaceRepository CopperFurnaces { get; } = new CopperFurnaceRepository();
        public ICopperOreMineRepository CopperOreMines { get; } = new CopperOreMineRepository();
        public ICropFarmRepository CropFarms { get; } = new CropFarmRepository();
        public ICropFieldRepository CropFields { get; } = new CropFieldRepository();
        public IExcavationRepository Excavations { get; } = new ExcavationRepository();
        public IExplorerPlatformRepository ExplorerPlatforms { get; } = new ExplorerPlatformRepository();
        public IFloodBarrierRepository FloodBarriers { get; } = new FloodBarrierRepository();
        public IGranaryRepository Granaries { get; } = new GranaryRepository();
        public IGreenMedicineFarmRepository GreenMedicineFarms { get; } = new GreenMedicineFarmRepository();
        public IHuntersHallRepository HuntersHalls { get; } = new HuntersHallRepository();
        public ILumberCampRepository LumberCamps { get; } = new LumberCampRepository();
        public IOutpostFireRepository OutpostFires { get; } = new OutpostFireRepository();
        public IRedMedicineFarmRepository RedMedicineFarms { get; } = new RedMedicineFarmRepository();
        public IShepherdsGatewayRepository ShepherdsGateways { get; } = new ShepherdsGatewayRepository();
        public ISpiritLodgeRepository SpiritLodges { get; } = new SpiritLodgeRepository();
        public IStockPileRepository Stockpiles { get; } = new StockPileRepository();
        public IStonePitRepository StonePits { get; } = new StonePitRepository();
        public ITentRepository Tents { get; } = new TentRepository();
        public ITheFireRepository TheFires { get; } = new TheFireRepository();
        public ITinkeryRepository Tinkeries { get; } = new TinkeryRepository();
        public ITradePostRepository TradePosts { get; } = new TradePostRepository();
        public IYellowMedicineFarmRepository YellowMedicineFarms { get; } = new YellowMedicineFarmRepository();

        /// <summary>
        /// NextId is left untouched, so ids issued after a clear carry on from the old counter
        /// rather than starting again at 1.
        /// </summary>
        public void RemoveAll()
        {
            Beacons.RemoveAll();
            CopperFurnaces.RemoveAll();
            CopperOreMines.RemoveAll();
            CropFarms.RemoveAll();
            CropFields.RemoveAll();
            Excavations.RemoveAll();
            ExplorerPlatforms.RemoveAll();
            FloodBarriers.RemoveAll();
            Granaries.RemoveAll();
            GreenMedicineFarms.RemoveAll();
            HuntersHalls.RemoveAll();
            LumberCamps.RemoveAll();
            OutpostFires.RemoveAll();
            RedMedicineFarms.RemoveAll();
            ShepherdsGateways.RemoveAll();
            SpiritLodges.RemoveAll();
            Stockpiles.RemoveAll();
            StonePits.RemoveAll();
            Tents.RemoveAll();
            TheFires.RemoveAll();
            Tinkeries.RemoveAll();
            TradePosts.RemoveAll();
            YellowMedicineFarms.RemoveAll();
        }

        /// <summary>
        /// The counter is set before any repository loads. This method does not call RemoveAll, so
        /// it does not itself empty the repositories before their SaveAll calls. data and
        /// data.buildings must be non-null, since both are dereferenced.
        /// </summary>
        public void Read(GameData data)
        {
            NextId = data.buildings.nextId;
            Beacons.Read(data);
            CopperFurnaces.Read(data);
            CopperOreMines.Read(data);
            CropFarms.Read(data);
            CropFields.Read(data);
            Excavations.Read(data);
            ExplorerPlatforms.Read(data);
            FloodBarriers.Read(data);
            Granaries.Read(data);
            GreenMedicineFarms.Read(data);
            HuntersHalls.Read(data);
            LumberCamps.Read(data);
            OutpostFires.Read(data);
            RedMedicineFarms.Read(data);
            ShepherdsGateways.Read(data);
            SpiritLodges.Read(data);
            Stockpiles.Read(data);
            StonePits.Read(data);
            Tents.Read(data);
            TheFires.Read(data);
            Tinkeries.Read(data);
            TradePosts.Read(data);
            YellowMedicineFarms.Read(data);
        }

        /// <summary>
        /// Each repository assigns a new list built from its current contents, so adding or
        /// removing entries in a repository later does not change the lists already placed in data.
        /// </summary>
        public void Write(GameData data)
        {
            data.buildings.nextId = NextId;
            Beacons.Write(data);
            CopperFurnaces.Write(data);
            CopperOreMines.Write(data);
            CropFarms.Write(data);
            CropFields.Write(data);
            Excavations.Write(data);
            ExplorerPlatforms.Write(data);
            FloodBarriers.Write(data);
            Granaries.Write(data);
            GreenMedicineFarms.Write(data);
            HuntersHalls.Write(data);
            LumberCamps.Write(data);
            OutpostFires.Write(data);
            RedMedicineFarms.Write(data);
            ShepherdsGateways.Write(data);
            SpiritLodges.Write(data);
            Stockpiles.Write(data);
            StonePits.Write(data);
            Tents.Write(data);
            TheFires.Write(data);
            Tinkeries.Write(data);
            TradePosts.Write(data);
            YellowMedicineFarms.Write(data);
        }
    }
}
