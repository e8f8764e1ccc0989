/*
 * A building with a settable flag for whether locust hives should be killed.
 * OnShouldKillLocustHivesChanged passes the new flag value to its handlers.
 */
using RALVALOR.Core.Environments;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Buildings
{
    public delegate void ShouldKillLocustHivesChangedHandler(bool shouldKillLocustHives);
    
    public interface IShouldKillLocustHivesBuilding : IBuilding, ITickable, IPositionable, IPositionRestriction, IFocusable
    {
        event ShouldKillLocustHivesChangedHandler OnShouldKillLocustHivesChanged;
        bool ShouldKillLocustHives { get; set; }
    }
}
