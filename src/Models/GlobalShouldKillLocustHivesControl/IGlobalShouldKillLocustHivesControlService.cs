/*
 * A global on/off switch for killing locust hives, changed through Toggle. OnChanged carries no
 * arguments, so listeners must read Status again.
 */
namespace RALVALOR.Core.Models.GlobalShouldKillLocustHivesControl
{
    public delegate void GlobalShouldKillLocustHivesControlChangedHandler();

    public enum GlobalShouldKillLocustHivesControlStatus
    {
        On, Off
    }
    
    public interface IGlobalShouldKillLocustHivesControlService
    {
        event GlobalShouldKillLocustHivesControlChangedHandler OnChanged;

        void Toggle();
        GlobalShouldKillLocustHivesControlStatus Status { get; }
    }
}
