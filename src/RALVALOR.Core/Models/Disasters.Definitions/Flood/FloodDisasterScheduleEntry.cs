/*
 * Schedule entry for a flood. Besides the start and end ticks, it carries an ordered list of
 * water-level stages and a rain schedule, and both come prefilled with defaults.
 */
using System;
using System.Collections.Generic;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Models.Disasters.Definitions.Flood.Stages;
using UnityEngine;

namespace RALVALOR.Core.Models.Disasters.Definitions.Flood
{
    [Serializable, SRName("Flood")]
    public class FloodDisasterScheduleEntry : DisasterScheduleEntry, IDisasterScheduleEntryWithStages
    {
        /// <summary>
        /// The defaults run three raise stages of 960 ticks each, with targets 0.25, 0.20 and 0.15,
        /// then three lower stages of 240 ticks each, 3600 ticks in all. Only the two listed stage
        /// types can be picked.
        /// </summary>
        [SR(typeof(RaiseWaterLevelsFloodDisasterStageDefinition),
            typeof(LowerWaterLevelsFloodDisasterStageDefinition)), SerializeReference]
        private List<IDisasterStageDefinition> stages = new()
        {
            new RaiseWaterLevelsFloodDisasterStageDefinition(1, 960, 0.25f),
            new RaiseWaterLevelsFloodDisasterStageDefinition(2, 960, 0.20f),
            new RaiseWaterLevelsFloodDisasterStageDefinition(3, 960, 0.15f),
            new LowerWaterLevelsFloodDisasterStageDefinition(4, 240),
            new LowerWaterLevelsFloodDisasterStageDefinition(5, 240),
            new LowerWaterLevelsFloodDisasterStageDefinition(6, 240),
        };

        [SerializeField] private RainSchedule rainSchedule = new();

        public FloodDisasterScheduleEntry(int startAtTick, int endAtTick) : base(startAtTick, endAtTick)
        {
        }

        public FloodDisasterScheduleEntry()
        {
        }

        public List<IDisasterStageDefinition> Stages => stages;

        public RainSchedule RainSchedule => rainSchedule;

        public override DisasterType Type => DisasterType.Flood;
    }
}
