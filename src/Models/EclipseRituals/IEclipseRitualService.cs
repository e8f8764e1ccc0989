/*
 * Exposes the eclipse ritual, a start entry point and the check for whether it can start.
 */
namespace RALVALOR.Core.Models.EclipseRituals
{
    public interface IEclipseRitualService
    {
        IEclipseRitual EclipseRitual { get; }
        void StartEclipseRitual();

        bool CanStartRitual { get; }
    }
}
