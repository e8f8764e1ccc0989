/*
 * Reads and changes the player's chosen autosave frequency.
 */
namespace RALVALOR.Core.Persistence.Autosave
{
    public interface IAutoSaveOptionRepository
    {
        AutoSaveOption SelectedAutoSaveOption { get; }

        void SetAutoSaveOption(AutoSaveOption autoSaveOption);
    }
}
