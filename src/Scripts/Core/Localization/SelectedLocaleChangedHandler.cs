/*
 * The parameterless handler type for ILocalizationManager's locale-changed event.
 */
namespace RALVALOR.Core.Localization
{
    public delegate void SelectedLocaleChangedHandler();
}
