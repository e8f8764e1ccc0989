/*
 * Keeps an agent's mutable movement and animation state and converts it to and from
 * AgentEntityDataDto for persistence. New agents start from zero values; loaded ones are rebuilt
 * with FromDto.
 */
using UnityEngine;

namespace RALVALOR.Core.Models.Agents.EntityData
{
    public class AgentEntityData
    {
        public Vector3 GridPositionOffset { get; set; }
        public bool IsForcedToWalk { get; set; }
        public int FacingDirection { get; set; }
        public float AnimationProgress { get; set; }
        public Vector3 ForceWalkDestination { get; set; }

        public AgentEntityData()
        {
            GridPositionOffset = Vector3.zero;
            IsForcedToWalk = false;
            FacingDirection = 0;
            AnimationProgress = 0.0f;
            ForceWalkDestination = Vector3.zero;
        }

        /// <summary>
        /// Only code inside the class can call this constructor, so code outside restores saved
        /// state through FromDto.
        /// </summary>
        private AgentEntityData(Vector3 gridPositionOffset, bool isForcedToWalk, int facingDirection,
            float animationProgress, Vector3 forceWalkDestination)
        {
            this.GridPositionOffset = gridPositionOffset;
            this.IsForcedToWalk = isForcedToWalk;
            this.FacingDirection = facingDirection;
            this.AnimationProgress = animationProgress;
            this.ForceWalkDestination = forceWalkDestination;
        }

        /// <summary>
        /// Copies all five values one to one; ToDto is the inverse, so a save and load round trip
        /// keeps every field unchanged.
        /// </summary>
        public static AgentEntityData FromDto(AgentEntityDataDto dto)
        {
            return new AgentEntityData(dto.GridPositionOffset, dto.IsForcedToWalk, dto.FacingDirection,
                dto.AnimationProgress, dto.ForceWalkDestination);
        }

        public AgentEntityDataDto ToDto()
        {
            // The DTO gets a copy of the current values, so later changes to this object do not
            // alter a DTO already made.
            return new AgentEntityDataDto(GridPositionOffset, IsForcedToWalk, FacingDirection, AnimationProgress,
                ForceWalkDestination);
        }
    }
}
