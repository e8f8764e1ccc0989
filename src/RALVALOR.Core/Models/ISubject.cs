/*
 * Contract for a moving actor bound to a quadrant and driven by a behaviour tree. It exposes its
 * position and current movement, time multipliers for moving and exploring, and events for moves,
 * movement, quadrant and behaviour-step changes.
 */
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Pathfinding;

namespace RALVALOR.Core.Models
{
    public interface ISubject : IIdentifiable
    {
        Position CurrentPosition { get; }
        Movement? CurrentMovement { get; }
        /// <summary>
        /// Default implementation: a subject not assigned to any quadrant matches every quadrant,
        /// while an assigned one matches only its own QuadrantId.
        /// </summary>
        bool QuadrantMatches(QuadrantId quadrant)
        {
            if (!IsAssignedToQuadrant) return true;
            return QuadrantId == quadrant;
        }
        QuadrantId QuadrantId { get; }
        event CurrentQuadrantChangedHandler OnCurrentQuadrantChanged;
        event CurrentMovementChangedHandler OnCurrentMovementChanged;
        bool IsAssignedToQuadrant { get; }

        float ExploreTimeMultiplier { get; }
        float MovementTimeMultiplier { get; }

        float GetTileSpecificMovementTimeMultiplier(ITile tile);
        int ExploreRadius { get; }
        void Move(Movement movement);
        event MovedHandler OnMoved;
        void TickMovement();
        bool CanMoveTo(Position position);
        BehaviourStep CurrentBehaviourStep { get; set; }
        event BehaviourStepChangedHandler OnBehaviourStepChanged;
    }
}
