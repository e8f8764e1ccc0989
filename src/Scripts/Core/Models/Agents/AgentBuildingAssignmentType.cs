/*
 * Two kinds of building assignment for an agent. Normal is 0, the default value.
 */
namespace RALVALOR.Core.Models.Agents
{
  public enum AgentBuildingAssignmentType
  {
    Normal,
    Secondary
  }
}
