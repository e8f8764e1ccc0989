/*
 * Kinds of random disappearance, with Default first and therefore 0.
 */
namespace RALVALOR.Core.Models.Agents.RandomDisappearing
{
  public enum RandomDisappearanceType
  {
    Default,
    Starvation,
    Sickness
  }
}
