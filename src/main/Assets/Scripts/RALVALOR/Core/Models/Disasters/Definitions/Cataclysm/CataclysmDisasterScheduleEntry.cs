/*
 * Schedule entry for a cataclysm disaster between a start tick and an end tick. Its Type is always
 * Cataclysm, and SRName labels it for the serialize-reference editor.
 */
using System;
using SerializeReferenceEditor.Scripts;

namespace RALVALOR.Core.Models.Disasters.Definitions.Cataclysm
{
	[Serializable]
	[SRName("Cataclysm")]
	public class CataclysmDisasterScheduleEntry : DisasterScheduleEntry
	{
		public override DisasterType Type => DisasterType.Cataclysm;

		public CataclysmDisasterScheduleEntry(int startAtTick, int endAtTick) : base(startAtTick, endAtTick)
		{
		}

		// Needed for deserialization
		public CataclysmDisasterScheduleEntry()
		{
		}
	}
}
