using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.NightHorn
{
    /// <summary>
    /// Handles automation logic for the Horn. Works independently
    /// from the <see cref="INightHornService"/> to avoid circular
    /// dependency.
    /// </summary>
    public interface INightHornAutomationService : ITickable
    {
        bool Enabled { get; set; }
        int StartHour { get; set; }
        int EndHour { get; set; }
        PerkType PerkType { get; }
        event NightHornAutomationChangedHandler OnChanged;
    }
}
