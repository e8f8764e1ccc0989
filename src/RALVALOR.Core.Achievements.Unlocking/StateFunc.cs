/*
 * A parameterless delegate that produces a state value; it is covariant in its state type.
 */
namespace RALVALOR.Core.Achievements.Unlocking
{
    public delegate TState StateFunc<out TState>();
}
