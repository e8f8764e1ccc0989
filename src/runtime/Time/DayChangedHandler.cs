/*
 * Parameterless callback raised on a day change.
 */
namespace RALVALOR.Core.Time
{
    public delegate void DayChangedHandler();
}
