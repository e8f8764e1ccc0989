/*
 * Schedule entry for a plague whose default stages infect the tribe three times, each stage
 * lasting 480 ticks, with ratios 0.1, 0.2 and 0.3. Only infect stages can be picked for the list.
 */
using System;
using System.Collections.Generic;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Models.Disasters.Definitions.Plague.Stages;
using UnityEngine;

namespace RALVALOR.Core.Models.Disasters.Definitions.Plague
{
    [Serializable, SRName("Plague")]
    public class PlagueDisasterScheduleEntry : DisasterScheduleEntry, IDisasterScheduleEntryWithStages
    {
        /// <summary>
        /// When PlagueDisasterService handles a stage, each ratio applies to all alive agents, not
        /// just to those still healthy.
        /// </summary>
        [SR(typeof(InfectTribeDisasterStageDefinition)), SerializeReference]
        private List<IDisasterStageDefinition> stages = new()
        {
            new InfectTribeDisasterStageDefinition(1, 480, 0.1f),
            new InfectTribeDisasterStageDefinition(2, 480, 0.2f),
            new InfectTribeDisasterStageDefinition(3, 480, 0.3f),
        };

        public PlagueDisasterScheduleEntry(int startAtTick, int endAtTick) : base(startAtTick, endAtTick)
        {
        }

        public PlagueDisasterScheduleEntry()
        {
        }

        public List<IDisasterStageDefinition> Stages => stages;

        public override DisasterType Type => DisasterType.Plague;
    }
}
