/*
 * Serializable snapshot of one need's value and decay counter, as produced by Need.ToDto. Private
 * fields with read-only properties.
 */
namespace RALVALOR.Core.Attributes
{
    using System;
    using UnityEngine;

    [Serializable]
    public class NeedDto
    {
        public NeedDto(int value, int ticksSinceLastDecrement)
        {
            this.value = value;
            this.ticksSinceLastDecrement = ticksSinceLastDecrement;
        }

        public int Value => value;
        public int TicksSinceLastDecrement => ticksSinceLastDecrement;

        #region Serialization

        /// <summary>
        /// Unity serializes these fields by name, so renaming either loses saved need state.
        /// </summary>
        [SerializeField]
        private int value;

        [SerializeField]
        private int ticksSinceLastDecrement;

        #endregion
    } 
}
