/*
 * Supplies the tick costs of moving away and of exploring.
 */
namespace RALVALOR.Core.Pathfinding
{
    public interface IMovementCosts
    {
        public int MoveAwayFromTicks { get; }
        public int ExploreTicks { get; }
    }
}
