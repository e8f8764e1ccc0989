/*
 * Supplies White as the emission color each sprite category starts from before body replacements
 * override it.
 */
namespace RALVALOR.Core.Models.Agents.Variations
{
	public static class AgentEmissionColorExtensions
	{
		public static AgentEmissionColor GetDefault()
		{
			return AgentEmissionColor.White;
		}
	}
}
