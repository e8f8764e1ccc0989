/*
 * A scheduled disaster of one type between a start and an end tick, with an ordered list of stage
 * definitions.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Disasters.Definitions
{
	public interface IDisasterScheduleEntryWithStages
	{
		int StartAtTick { get; }
		int EndAtTick { get; }
		DisasterType Type { get; }
		List<IDisasterStageDefinition> Stages { get; }
	}
}
