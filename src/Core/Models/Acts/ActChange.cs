/*
 * Carries the new and the former act of one act switch as an immutable value; Previous is null
 * when no act was current before.
 */
namespace RALVALOR.Core.Models.Acts
{
    public readonly struct ActChange
    {
        public ActChange(IAct current, IAct previous)
        {
            Current = current;
            Previous = previous;
        }

        public IAct Current { get; }
        public IAct Previous { get; }


        /// <summary>
        /// Allows tuple syntax such as var (current, previous) = change, which ActPerkService uses.
        /// </summary>
        public void Deconstruct(out IAct current, out IAct previous)
        {
            current = Current;
            previous = Previous;
        }
    }
}
