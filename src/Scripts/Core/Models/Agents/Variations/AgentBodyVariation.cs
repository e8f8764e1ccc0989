/*
 * Agent body variants, three M and three F. M01 is 0.
 */
namespace RALVALOR.Core.Models.Agents.Variations
{
  public enum AgentBodyVariation
  {
    M01,
    M02,
    M03,
    F01,
    F02,
    F03,
  }
}
