/*
 * Tracks a float progress toward MaxProgress and names the ResourceType it produces.
 */
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Buildings
{
    /// <summary>
    /// Carries no arguments, so handlers must read Progress and MaxProgress again after it fires.
    /// </summary>
    public delegate void ProgressChangedHandler();

    public interface IHasProgress
    {
        event ProgressChangedHandler OnProgressChanged;
        float Progress { get; }
        float MaxProgress { get; }
        bool AddProgress(float progress, bool updatesResourceProductionModifiers);
        ResourceType OutcomeResourceType { get; }
    }
}
