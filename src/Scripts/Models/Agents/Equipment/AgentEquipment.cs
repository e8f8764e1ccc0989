/*
 * Holds an agent's three equipment slots (right hand, shoulder, front) and raises a separate event
 * for each slot, but only when that slot's value really changes. ToDto takes a snapshot of the
 * three values for saving. AgentEquipmentDto.ToModel rebuilds an instance through the constructor,
 * which raises no events.
 */
namespace RALVALOR.Core.Models.Agents.Equipment
{
    public class AgentEquipment : IAgentEquipment
    {
        /// <summary>
        /// Every slot defaults to None. Values passed here are assigned directly, so no change
        /// event fires during construction.
        /// </summary>
        public AgentEquipment(RightHandEquipment rightHand = RightHandEquipment.None, ShoulderEquipment shoulder = ShoulderEquipment.None, 
            FrontEquipment front = FrontEquipment.None)
        {
            RightHand = rightHand;
            Shoulder = shoulder;
            Front = front;
        }

        #region Right Hand

        public RightHandEquipment RightHand { get; private set; }

        public void ChangeRightHand(RightHandEquipment rightHand)
        {
            // Setting the value a slot already holds does nothing and fires no event, so repeated
            // calls don't notify listeners again; the shoulder and front methods follow the same
            // rule.
            if (RightHand == rightHand)
            {
                return;
            }

            // The property is updated before the event fires, so handlers that read RightHand see
            // the new value.
            RightHand = rightHand;
            OnRightHandEquipmentChanged?.Invoke(rightHand);
        }

        public event RightHandEquipmentChangedHandler OnRightHandEquipmentChanged;

        #endregion

        #region Shoulder

        public ShoulderEquipment Shoulder { get; private set; }
        
        public void ChangeShoulder(ShoulderEquipment shoulder)
        {
            if (Shoulder == shoulder)
            {
                return;
            }

            Shoulder = shoulder;
            OnShoulderEquipmentChanged?.Invoke(shoulder);
        }

        public event ShoulderEquipmentChangedHandler OnShoulderEquipmentChanged;

        #endregion
        
        #region Front

        public FrontEquipment Front { get; private set; }
        
        public void ChangeFront(FrontEquipment front)
        {
            if (Front == front)
            {
                return;
            }

            Front = front;
            OnFrontEquipmentChanged?.Invoke(front);
        }

        public event FrontEquipmentChangedHandler OnFrontEquipmentChanged;

        #endregion

        public AgentEquipmentDto ToDto()
        {
            return new AgentEquipmentDto(RightHand, Shoulder, Front);
        }
    }
}
