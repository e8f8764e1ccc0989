/*
 * Schedule entry for a locust disaster whose default stages alternate between spawning hives and
 * waves. Spawns of 10, 15 and 20 hives last 960 ticks each. Each spawn is followed by a 480-tick
 * wave with base strength 0.5 and 0.05 per hive, 4320 ticks in all.
 */
using System;
using System.Collections.Generic;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Models.Disasters.Definitions.Locust.Stages;
using UnityEngine;

namespace RALVALOR.Core.Models.Disasters.Definitions.Locust
{
    [Serializable, SRName("Locust")]
    public class LocustDisasterScheduleEntry : DisasterScheduleEntry, IDisasterScheduleEntryWithStages
    {
        /// <summary>
        /// Only the spawn and wave stage types can be picked for this list.
        /// </summary>
        [SR(typeof(SpawnHivesLocustDisasterStageDefinition), typeof(WaveLocustDisasterStageDefinition)),
         SerializeReference]
        private List<IDisasterStageDefinition> stages = new()
        {
            new SpawnHivesLocustDisasterStageDefinition(1, 960, 10),
            new WaveLocustDisasterStageDefinition(2, 480, 0.5f, 0.05f),
            new SpawnHivesLocustDisasterStageDefinition(3, 960, 15),
            new WaveLocustDisasterStageDefinition(4, 480, 0.5f, 0.05f),
            new SpawnHivesLocustDisasterStageDefinition(5, 960, 20),
            new WaveLocustDisasterStageDefinition(6, 480, 0.5f, 0.05f),
        };


        public LocustDisasterScheduleEntry(int startAtTick, int endAtTick) : base(startAtTick, endAtTick)
        {
        }

        public LocustDisasterScheduleEntry()
        {
        }

        public List<IDisasterStageDefinition> Stages => stages;

        public override DisasterType Type => DisasterType.Locust;
    }
}
