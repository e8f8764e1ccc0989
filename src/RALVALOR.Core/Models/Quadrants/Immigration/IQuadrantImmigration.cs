/*
 * Declares a ticked quadrant immigration with a writable countdown in ticks and an unlock hook.
 */
namespace RALVALOR.Core.Models.Quadrants.Immigration
{
    public interface IQuadrantImmigration : Time.ITickable
    {
        void OnUnlocked();
        
        int TicksUntilNextImmigration { get; set; }
    }
}
