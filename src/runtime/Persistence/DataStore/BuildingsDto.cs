/*
 * Serializable snapshot of all buildings for a save game: one list of per-type DTOs for each
 * building type, plus an int nextId stored alongside them. The field names are the keys each list
 * is saved under.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Buildings.Types;
using UnityEngine;

namespace RALVALOR.Core.Persistence
{
    [Serializable]
    public class BuildingsDto
    {
        /// <summary>
        /// Renaming any of these fields changes its saved key, so older save games need the field
        /// marked NameKeptForCompatibility; a newly added list is marked IntroducedIn.
        /// </summary>
        [SerializeField]
        public int nextId;

        /// <summary>
        /// Each list starts empty rather than null, so a new DTO can be filled with Add, and a type
        /// with no buildings is written as an empty list.
        /// </summary>
        [SerializeField]
        public List<TheFireDto> theFires = new();

        [SerializeField]
        public List<OutpostFireDto> outpostFires = new();

        [SerializeField]
        public List<TentDto> tents = new();

        [SerializeField]
        public List<StockpileDto> stockpiles = new();

        [SerializeField]
        public List<GranaryDto> granaries = new();

        [SerializeField]
        public List<LumberCampDto> lumberCamps = new();

        [SerializeField]
        public List<StonePitDto> stonePits = new();

        [SerializeField]
        public List<HuntersHallDto> huntersHalls = new();

        [SerializeField]
        public List<CropFarmDto> cropFarms = new();

        [SerializeField]
        public List<CropFieldDto> cropFields = new();

        [SerializeField]
        public List<GreenMedicineFarmDto> greenMedicineFarms = new();

        [SerializeField]
        public List<YellowMedicineFarmDto> yellowMedicineFarms = new();

        [SerializeField]
        public List<RedMedicineFarmDto> redMedicineFarms = new();

        [SerializeField]
        public List<SpiritLodgeDto> spiritLodges = new();

        [SerializeField]
        public List<TinkeryDto> tinkeries = new();

        [SerializeField]
        public List<TradePostDto> tradePosts = new();

        [SerializeField]
        public List<ShepherdsGatewayDto> shepherdsGateways = new();

        [SerializeField]
        public List<ExplorerPlatformDto> explorerPlatforms = new();

        [SerializeField]
        public List<ExcavationDto> excavations = new();

        [SerializeField]
        public List<BeaconDto> beacons = new();

        [SerializeField]
        public List<FloodBarrierDto> floodBarriers = new();

        [SerializeField]
        public List<CopperOreMineDto> copperOreMines = new();

        [SerializeField]
        public List<CopperFurnaceDto> copperFurnace = new();
    }
}
