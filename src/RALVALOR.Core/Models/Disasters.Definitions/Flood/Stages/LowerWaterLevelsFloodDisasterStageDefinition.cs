/*
 * Flood stage that lowers water levels. It adds no serialized fields to the stage number and
 * duration, and it reports RaisesWater as false and CanBeLast as true.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Models.Water;

namespace RALVALOR.Core.Models.Disasters.Definitions.Flood.Stages
{
    [Serializable, SRName("Lower Water Levels")]
    public class LowerWaterLevelsFloodDisasterStageDefinition : DisasterStageDefinition,
        IWaterLevelChangingDisasterStageDefinition
    {
        public LowerWaterLevelsFloodDisasterStageDefinition(int stage, int duration) : base(stage, duration)
        {
        }

        public LowerWaterLevelsFloodDisasterStageDefinition() : base(0, 0)
        {
        }

        public override DisasterType Type => DisasterType.Flood;
        public override FabricEventName SfxEventName => FabricEventName.SFX_FloodLowerWaterStage;
        /// <summary>
        /// Unity does not serialize auto-properties without SerializeField, so HighestWaterLevel
        /// and Next hold only what runtime code sets.
        /// </summary>
        public WaterLevel HighestWaterLevel { get; set; }
        public bool RaisesWater => false;
        public IDisasterStageDefinition Next { get; set; }
        public bool CanBeLast => true;
    }
}
