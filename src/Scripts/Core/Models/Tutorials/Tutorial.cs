/*
 * Tracks one run through a tutorial: which step is current and whether the tutorial is active. The
 * constructor builds one step object per step in the definition, numbering them from 0.
 * Initialize(context) hooks every step up to the game context and returns one disposable that ends
 * all of those subscriptions together. Start, Continue, Abort and Initialize(bool, int) change the
 * state. Only Continue and Initialize(bool, int) raise OnChanged. ToDto takes a snapshot of the
 * state for saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Tutorials.Definitions;
using UniRx;

namespace RALVALOR.Core.Models.Tutorials
{
    public class Tutorial : ITutorial
    {
        private readonly ITutorialDefinition _definition;

        private readonly IList<ITutorialStep> _steps;

        private int _currentStepIndex;
        
        public Tutorial(ITutorialDefinition definition)
        {
            _definition = definition;
            
            Active = false;
            _currentStepIndex = 0;
            
            // The lambda captures this counter and increments it once per step, so the steps get
            // indexes 0, 1, 2 and so on. ToList runs the query once, here, so the numbering never
            // shifts on a later enumeration.
            var index = 0;
            
            _steps = definition.Steps
                .Select(step => (ITutorialStep) new TutorialStep(step, index++))
                .ToList();
        }

        public IDisposable Initialize(ITutorialContext context)
        {
            // Disposing the returned composite ends every step's subscription at once.
            var compositeDisposable = new CompositeDisposable();
            
            foreach (var step in _steps)
            {
                step
                    .Initialize(context)
                    .AddTo(compositeDisposable);
            }
            
            return compositeDisposable;
        }

        public event TutorialChangedHandler OnChanged;
        
        public TutorialId Id => _definition.Id;
        
        /// <summary>
        /// Reads the list directly, so the current index must be between 0 and Count - 1. With a
        /// definition that has no steps, this throws.
        /// </summary>
        public ITutorialStep CurrentStep => _steps[_currentStepIndex];
        
        /// <summary>
        /// For example, with 3 steps this is true only when the index is 2.
        /// </summary>
        public bool IsLastStep => _currentStepIndex == _steps.Count - 1;

        public bool Active { get; private set; }

        /// <summary>
        /// Resets to the first step without raising OnChanged, unlike Continue.
        /// </summary>
        public void Start()
        {
            Active = true;
            _currentStepIndex = 0;
        }

        /// <summary>
        /// Restores a saved state, such as the values from ToDto, and then tells listeners.
        /// </summary>
        public void Initialize(bool active, int currentStepIndex)
        {
            Active = active;
            _currentStepIndex = currentStepIndex;
            
            OnChanged?.Invoke();
        }

        public void Continue()
        {
            // No bound is checked here, so callers check IsLastStep before moving on.
            _currentStepIndex++;
            
            OnChanged?.Invoke();
        }

        /// <summary>
        /// Keeps the step index and raises no OnChanged.
        /// </summary>
        public void Abort()
        {
            Active = false;
        }

        public TutorialDto ToDto()
        {
            return new TutorialDto(Id, Active, _currentStepIndex);
        }
    }
}
