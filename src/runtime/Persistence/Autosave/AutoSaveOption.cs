/*
 * Lists how often the game saves automatically, including never.
 */
namespace RALVALOR.Core.Persistence.Autosave
{
    public enum AutoSaveOption
    {
        Disabled,
        OncePerDay,
        EveryFiveDays,
        AfterEachAct
    }
}
