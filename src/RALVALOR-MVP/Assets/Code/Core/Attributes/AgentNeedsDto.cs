/*
 * Serializable snapshot of an agent's four needs. Private [SerializeField] fields hold the data
 * for Unity serialization, and read-only properties expose it.
 */
namespace RALVALOR.Core.Attributes
{
    using System;
    using UnityEngine;

    [Serializable]
    public class AgentNeedsDto
    {
        public AgentNeedsDto(NeedDto food, NeedDto sleep, NeedDto social, NeedDto spiritual)
        {
            this.food = food;
            this.sleep = sleep;
            this.social = social;
            this.spiritual = spiritual;
        }

        public NeedDto Food => food;
        public NeedDto Sleep => sleep;
        public NeedDto Social => social;
        public NeedDto Spiritual => spiritual;

        #region Serialization

        /// <summary>
        /// Unity serializes these private fields by name, so renaming one drops that value from
        /// existing serialized data.
        /// </summary>
        [SerializeField]
        private NeedDto food;

        [SerializeField]
        private NeedDto sleep;

        [SerializeField]
        private NeedDto social;

        [SerializeField]
        private NeedDto spiritual;

        #endregion
    } 
}
