/*
 * Four states of the being-weird special task, from not weird to returning to camp.
 */
namespace RALVALOR.Core.Tasks.Special.BeingWeird
{
    public enum BeingWeirdState
    {
        NotWeird,
        WeirdInCamp,
        WeirdOutsideCamp,
        ReturningToCamp
    }
}
