/*
 * Exposes one event, OnSelectedLocaleChanged, whose handler takes no parameters.
 */
namespace RALVALOR.Core.Localization
{
    public interface ILocalizationManager
    {
        event SelectedLocaleChangedHandler OnSelectedLocaleChanged;
    }
}
