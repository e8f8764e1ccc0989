/*
 * A tick-driven contract built on the game's ITickable that declares no further members.
 */
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Agents.RandomDisappearing
{
	public interface IAgentRandomDisappearance : ITickable
	{
	}
}
