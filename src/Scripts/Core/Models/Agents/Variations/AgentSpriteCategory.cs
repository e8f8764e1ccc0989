/*
 * Sprite layers for an agent: hair, clothes, one layer per equipment slot, eight body parts, then
 * shoulder augmentation. Hair is 0.
 */
namespace RALVALOR.Core.Models.Agents.Variations
{
  public enum AgentSpriteCategory
  {
    Hair,
    Clothes,

    RightHandEquipment,
    ShoulderEquipment,
    FrontEquipment,

    Body_UpperArmLeft,
    Body_LowerArmLeft,
    Body_UpperArmRight,
    Body_LowerArmRight,
    Body_LegLeft,
    Body_LegRight,
    Body_ShoulderBreastTorso,
    Body_HeadAndNeck,
    
    ShoulderAugmentation
  }
}
