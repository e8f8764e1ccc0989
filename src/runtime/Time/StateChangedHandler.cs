/*
 * Callback for pause state changes, passing whether the game is paused.
 */
namespace RALVALOR.Core.Time
{
    public delegate void StateChangedHandler(bool isPaused);
}
