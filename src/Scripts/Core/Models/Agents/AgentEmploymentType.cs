/*
 * Employment states for an agent. Employed is 0, the default value.
 */
namespace RALVALOR.Core.Models.Agents
{
  public enum AgentEmploymentType
  {
    Employed,
    Unemployed
  }
}
