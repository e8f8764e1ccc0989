/*
 * Flood stage that raises water to a stored target fraction of tiles, which FloodDisasterService
 * passes to the water service. It reports RaisesWater as true and CanBeLast as false.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Models.Water;
using UnityEngine;

namespace RALVALOR.Core.Models.Disasters.Definitions.Flood.Stages
{
    [Serializable, SRName("Raise Water Levels")]
    public class RaiseWaterLevelsFloodDisasterStageDefinition : DisasterStageDefinition,
        IWaterLevelChangingDisasterStageDefinition
    {
        /// <summary>
        /// Entered per stage; the flood entry defaults use 0.25, 0.20 and 0.15.
        /// </summary>
        [SerializeField] private float newPercentageOfTilesWithWater;

        public RaiseWaterLevelsFloodDisasterStageDefinition(int stage, int duration,
            float newPercentageOfTilesWithWater) : base(
            stage, duration)
        {
            this.newPercentageOfTilesWithWater = newPercentageOfTilesWithWater;
        }

        /// <summary>
        /// Starts with stage 0, duration 0 and a target of 0.
        /// </summary>
        public RaiseWaterLevelsFloodDisasterStageDefinition() : base(0, 0)
        {
        }

        public float NewPercentageOfTilesWithWater => newPercentageOfTilesWithWater;
        public override DisasterType Type => DisasterType.Flood;
        public override FabricEventName SfxEventName => FabricEventName.SFX_FloodRaiseWaterStage;
        /// <summary>
        /// HighestWaterLevel and Next are plain auto-properties, which Unity does not serialize, so
        /// they hold only runtime values.
        /// </summary>
        public WaterLevel HighestWaterLevel { get; set; }
        public bool RaisesWater => true;
        public IDisasterStageDefinition Next { get; set; }
        public bool CanBeLast => false;
    }
}
