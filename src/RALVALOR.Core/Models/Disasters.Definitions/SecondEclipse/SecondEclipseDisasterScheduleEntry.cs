/*
 * Schedule entry for a second eclipse that carries only the inherited start and end ticks, reports
 * DisasterType.SecondEclipse and has no stages.
 */
using System;
using SerializeReferenceEditor.Scripts;

namespace RALVALOR.Core.Models.Disasters.Definitions.SecondEclipse
{
    [Serializable, SRName("Second eclipse")]
    public class SecondEclipseDisasterScheduleEntry : DisasterScheduleEntry
    {
        public SecondEclipseDisasterScheduleEntry(int startAtTick, int endAtTick) : base(startAtTick, endAtTick)
        {
        }

        public SecondEclipseDisasterScheduleEntry()
        {
        }

        public override DisasterType Type => DisasterType.SecondEclipse;
    }
}
