/*
 * Parameterless callback used by the horn automation service's OnChanged event.
 */
namespace RALVALOR.Core.Models.NightHorn
{
    public delegate void NightHornAutomationChangedHandler();
}
