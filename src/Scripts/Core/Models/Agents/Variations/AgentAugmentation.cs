/*
 * Agent augmentation variants. The single member is 0 and so the default.
 */
namespace RALVALOR.Core.Models.Agents.Variations
{
  public enum AgentAugmentation
  {
    Yellow_MushroomOnShoulder,
  }
}
