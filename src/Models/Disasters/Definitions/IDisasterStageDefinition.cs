/*
 * Describes one numbered stage of a disaster type, with its duration and a Fabric sound event
 * name.
 */
using RALVALOR.Core.Audio.Fabric;

namespace RALVALOR.Core.Models.Disasters.Definitions
{
	public interface IDisasterStageDefinition
	{
		DisasterType Type { get; }
		int Stage { get; }
		int Duration { get; }
		FabricEventName SfxEventName { get; }
	}
}
