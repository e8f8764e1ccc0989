/*
 * Names three animal animation states, numbered implicitly 0, 1 and 2.
 */
namespace RALVALOR.Core.Models.Animals
{
  public enum AnimalAnimation
  {
    Stand,
    Walk,
    Die,
  }
}
