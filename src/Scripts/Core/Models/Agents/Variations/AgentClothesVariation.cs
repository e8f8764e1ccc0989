/*
 * Clothes variants. None is last (12), so the default value 0 is M01, not None.
 */
namespace RALVALOR.Core.Models.Agents.Variations
{
  public enum AgentClothesVariation
  {
    M01,
    M02,
    M03,
    M04,
    M05,
    M06,
    F01,
    F02,
    F04,
    F05,
    F06,
    F07,
    None,
  }
}
