/*
 * Emission colour for agents. None is 0, so it is the default value.
 */
namespace RALVALOR.Core.Models.Agents.Variations
{
  public enum AgentEmissionColor
  {
    None,
    White,
    Yellow,
    Green,
    Red,
  }
}
