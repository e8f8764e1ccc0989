/*
 * One tutorial: its id, current step, last-step and active flags, Start, Continue and Abort,
 * restoring from an active flag and a step index, and export to a TutorialDto.
 */
namespace RALVALOR.Core.Models.Tutorials
{
    public enum TutorialId
    {
        /// <summary>
        /// EarlyGameBasics is explicitly 0, so it is the default TutorialId.
        /// </summary>
        EarlyGameBasics = 0,
    }
    
    public delegate void TutorialChangedHandler();
    
    public interface ITutorial
    {
        event TutorialChangedHandler OnChanged;
        TutorialId Id { get; }
        ITutorialStep CurrentStep { get; }
        bool IsLastStep { get; }
        bool Active { get;  }
        void Continue();
        void Abort();
        void Start();
        void Initialize(bool active, int currentStepIndex);
        TutorialDto ToDto();
    }
}
