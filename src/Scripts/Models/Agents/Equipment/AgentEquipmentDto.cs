/*
 * A Unity-serializable snapshot of the three equipment slots. The private fields are marked
 * SerializeField so Unity's serializer persists them, while code can set them only through the
 * constructor.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Agents.Equipment
{
    [Serializable]
    public class AgentEquipmentDto
    {
        [SerializeField]
        private RightHandEquipment rightHand;

        [SerializeField]
        private ShoulderEquipment shoulder;
        
        [SerializeField]
        private FrontEquipment front;

        public AgentEquipmentDto(RightHandEquipment rightHand, ShoulderEquipment shoulder, FrontEquipment front)
        {
            this.rightHand = rightHand;
            this.shoulder = shoulder;
            this.front = front;
        }
        
        /// <summary>
        /// Builds a fresh AgentEquipment through its constructor, so restoring from a snapshot
        /// fires no change events.
        /// </summary>
        public AgentEquipment ToModel()
        {
            return new AgentEquipment(rightHand, shoulder, front);
        }
    }
}
