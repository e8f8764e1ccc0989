/*
 * A tutorial step condition. Initialize wires it to a context and returns an IDisposable for the
 * caller to dispose; IsFulfilled and OnChanged then report its state.
 */
using System;

namespace RALVALOR.Core.Models.Tutorials.Conditions
{
    public delegate void TutorialStepConditionChangedHandler();
    
    public interface ITutorialStepCondition
    {
        event TutorialStepConditionChangedHandler OnChanged;
        bool IsFulfilled { get; }
        IDisposable Initialize(ITutorialContext context);
    }
}
