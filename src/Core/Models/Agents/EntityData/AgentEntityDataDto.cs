/*
 * Serializable snapshot of an agent's movement and animation state, written by
 * AgentEntityData.ToDto and read back by AgentEntityData.FromDto.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Agents.EntityData
{
    [Serializable]
    public class AgentEntityDataDto
    {
        /// <summary>
        /// Private fields marked with SerializeField let Unity's serializer read and write them
        /// while code only sees getters.
        /// </summary>
        [SerializeField]
        private Vector3 gridPositionOffset;

        [SerializeField]
        private bool isForcedToWalk;

        [SerializeField]
        private int facingDirection;

        [SerializeField]
        private float animationProgress;

        [SerializeField]
        private Vector3 forceWalkDestination;

        public Vector3 GridPositionOffset => gridPositionOffset;
        public bool IsForcedToWalk => isForcedToWalk;
        public int FacingDirection => facingDirection;
        public float AnimationProgress => animationProgress;
        public Vector3 ForceWalkDestination => forceWalkDestination;

        /// <summary>
        /// The values cannot change after construction; to record new state, update AgentEntityData
        /// and call ToDto again.
        /// </summary>
        public AgentEntityDataDto(Vector3 gridPositionOffset, bool isForcedToWalk, int facingDirection, float animationProgress,
            Vector3 forceWalkDestination)
        {
            this.gridPositionOffset = gridPositionOffset;
            this.isForcedToWalk = isForcedToWalk;
            this.facingDirection = facingDirection;
            this.animationProgress = animationProgress;
            this.forceWalkDestination = forceWalkDestination;
        }
    }
}
