/*
 * Shoulder augmentation choice. None is 0 and the default, and Y01 is 1.
 */
namespace RALVALOR.Core.Models.Agents.Variations
{
  public enum AgentShoulderAugmentation
  {
    None,
    Y01,
  }
}
