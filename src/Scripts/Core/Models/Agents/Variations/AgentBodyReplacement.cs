/*
 * Body replacement variants. Green_Tattoos is 0, the default value.
 */
namespace RALVALOR.Core.Models.Agents.Variations
{
  public enum AgentBodyReplacement
  {
    Green_Tattoos,
    Sick,
    Yellow_LowerArms,
    Yellow_FullBody,
    Insane_Eyes
  }
}
