/*
 * Holds the saved state of one quadrant, keyed by QuadrantId. The fields are private and marked
 * SerializeField so Unity's serializer can write them, while callers get read-only getters.
 * IntroducedIn marks the save version in which a field was added.
 */
using System;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Persistence.Versioning;
using UnityEngine;

namespace RALVALOR.Core.Models.Quadrants
{
    [Serializable]
    public class QuadrantDto : IDto<QuadrantId>
    {
        [SerializeField]
        private QuadrantId id;
        
        [SerializeField]
        private QuadrantStatus status;
        
        [SerializeField, IntroducedIn(VersionNumber.v0_36_1)]
        private int tickUnlocked;
        
        [SerializeField, IntroducedIn(VersionNumber.v0_37_0)]
        private int ticksUntilNextImmigration;

        /// <summary>
        /// Leaves every field at its default value.
        /// </summary>
        public QuadrantDto() { }

        public QuadrantDto(QuadrantId id, QuadrantStatus status, int tickUnlocked, int ticksUntilNextImmigration)
        {
            this.id = id;
            this.status = status;
            this.tickUnlocked = tickUnlocked;
            this.ticksUntilNextImmigration = ticksUntilNextImmigration;
        }

        public QuadrantId Id => id;
        public QuadrantStatus Status => status;
        public int TickUnlocked => tickUnlocked;
        public int TicksUntilNextImmigration => ticksUntilNextImmigration;
    }
}
