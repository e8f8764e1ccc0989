/*
 * Describes three equipment slots for an agent: right hand, shoulder and front. Each slot has a
 * getter, a Change method and an event that carries the new value, and ToDto snapshots all three.
 * Each slot has its own enum type, so a value from one slot cannot be passed to another without a
 * cast.
 */
namespace RALVALOR.Core.Models.Agents.Equipment
{
  public interface IAgentEquipment
  {
    RightHandEquipment RightHand { get; }

    void ChangeRightHand(RightHandEquipment rightHand);

    event RightHandEquipmentChangedHandler OnRightHandEquipmentChanged;
    ShoulderEquipment Shoulder { get; }

    void ChangeShoulder(ShoulderEquipment shoulder);

    event ShoulderEquipmentChangedHandler OnShoulderEquipmentChanged;
    FrontEquipment Front { get; }

    void ChangeFront(FrontEquipment shoulder);

    event FrontEquipmentChangedHandler OnFrontEquipmentChanged;

    AgentEquipmentDto ToDto();
  }

  public delegate void FrontEquipmentChangedHandler(FrontEquipment frontEquipment);

  /// <summary>
  /// None is the first member and so 0, which is the value an unassigned field of this enum holds.
  /// The other two slot enums do the same.
  /// </summary>
  public enum FrontEquipment
  {
    None,
    Stone,
    Food,
    Toads,
    Mushrooms,
    Poppies,
    GreenMedicine,
    YellowMedicine,
    RedMedicine,
    Grain,
    CopperOre,
    Copper,
    Relic
  }

  public delegate void RightHandEquipmentChangedHandler(RightHandEquipment rightHandEquipment);

  public enum RightHandEquipment
  {
    None,
    Axe,
    Pickaxe,
    Spear,
    Sickle,
    Club,
    ExplorerStick
  }

  public delegate void ShoulderEquipmentChangedHandler(ShoulderEquipment shoulderEquipment);

  public enum ShoulderEquipment
  {
    None,
    LogOfWood,
    Wood,
    Meat,
    Crop
  }
}
