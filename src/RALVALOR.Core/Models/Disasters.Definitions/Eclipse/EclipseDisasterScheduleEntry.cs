/*
 * Schedule entry for an eclipse that carries only the inherited start and end ticks, reports
 * DisasterType.Eclipse and has no stages.
 */
using System;
using SerializeReferenceEditor.Scripts;
using UnityEngine;

namespace RALVALOR.Core.Models.Disasters.Definitions.Eclipse
{
    [Serializable, SRName("Eclipse")]
    public class EclipseDisasterScheduleEntry : DisasterScheduleEntry
    {
        public EclipseDisasterScheduleEntry(int startAtTick, int endAtTick) : base(startAtTick, endAtTick)
        {
        }

        public EclipseDisasterScheduleEntry()
        {
        }

        public override DisasterType Type => DisasterType.Eclipse;
    }
}
