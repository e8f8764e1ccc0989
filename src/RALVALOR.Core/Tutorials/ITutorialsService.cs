/*
 * Runs the active tutorial. Start picks a tutorial by id, Continue and Finish drive it, and both
 * events pass the affected ITutorial when the active tutorial changes or finishes.
 */
namespace RALVALOR.Core.Models.Tutorials
{
    public delegate void ActiveTutorialChangedHandler(ITutorial tutorial);
    public delegate void ActiveTutorialFinishedHandler(ITutorial tutorial);
    
    public interface ITutorialsService
    {
        event ActiveTutorialChangedHandler OnActiveTutorialChanged;
        event ActiveTutorialFinishedHandler OnActiveTutorialFinished;
        void Start(TutorialId id);
        void Continue();
        void Finish();
        ITutorial ActiveTutorial { get; }
    }
}
