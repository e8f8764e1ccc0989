/*
 * Exposes one boolean highlight stream per building type and per UI element, driven by the active
 * tutorial. Initialize, which Zenject calls after construction, subscribes to changes of the
 * active tutorial. For each tutorial it follows the current step and recomputes the highlights
 * whenever that step changes. BuildingWindow is the only UI element whose stream is ever written
 * here, so every other element stream stays false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Tutorials;
using RALVALOR.Core.Models.Tutorials.Conditions;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.UI
{
    public class UIHighlightService : IUIHighlightService, IInitializable
    {
        private readonly ITutorialsService _tutorialsService;

        /// <summary>
        /// In UniRx, BoolReactiveProperty starts false, replays its current value to each new
        /// subscriber and skips assignments of an equal value.
        /// </summary>
        private readonly IDictionary<BuildingType, IReactiveProperty<bool>> _buildings = Enums.GetValues<BuildingType>()
            .ToDictionary(key => key, _ => (IReactiveProperty<bool>) new BoolReactiveProperty());

        private readonly IDictionary<UIElementId, IReactiveProperty<bool>> _uiElements = Enums.GetValues<UIElementId>()
            .ToDictionary(key => key, _ => (IReactiveProperty<bool>) new BoolReactiveProperty());

        [Inject]
        public UIHighlightService(ITutorialsService tutorialsService)
        {
            _tutorialsService = tutorialsService;
        }

        public IObservable<bool> GetBuildingHighlightState(BuildingType buildingType) => _buildings[buildingType];

        public IObservable<bool> GetUIElementState(UIElementId uiElementId) => _uiElements[uiElementId];

        public void Initialize()
        {
            SubscribeToTutorialChanges();
        }

        private void SubscribeToTutorialChanges()
        {
            // This holds the nested subscriptions for the active tutorial. Clear disposes them
            // when the active tutorial changes, so an earlier tutorial stops driving the
            // highlights.
            var disposable = new CompositeDisposable().AddToScene();
            _tutorialsService.OnActiveTutorialChangedAsObservable()
                .Subscribe(tutorial =>
                {
                    disposable.Clear();
                    if (tutorial is not null)
                    {
                        tutorial.OnChangedAsObservable()
                            .Subscribe(_ =>
                            {
                                // This subscribes to the step that is current when the tutorial
                                // reports a change. Each tutorial notification adds another such
                                // subscription until the next Clear.
                                tutorial.CurrentStep.OnChangedAsObservable()
                                    .Subscribe(_ =>
                                    {
                                        // Highlights are recomputed from scratch: all are reset to
                                        // false, then each unfulfilled building condition sets its
                                        // building and BuildingWindow to true. Subscribers can
                                        // therefore see false followed by true within one pass.
                                        // Worked case: unfulfilled conditions for two building
                                        // types plus a fulfilled one for a third leave only the
                                        // first two types and BuildingWindow highlighted.
                                        ResetBuildings();
                                        ResetUIElementId(UIElementId.BuildingWindow);
                                        foreach (var condition in tutorial.CurrentStep.Conditions)
                                        {
                                            if (!condition.IsFulfilled)
                                            {
                                                if (condition is TutorialStepBuildingCondition buildingCondition)
                                                {
                                                    _buildings[buildingCondition.Type].Value = true;
                                                    _uiElements[UIElementId.BuildingWindow].Value = true;
                                                }
                                            }
                                        }
                                    })
                                    .AddTo(disposable);
                            }).AddTo(disposable);
                    }
                    else
                    {
                        // With no active tutorial, every building highlight and the BuildingWindow
                        // highlight return to false.
                        ResetBuildings();
                        ResetUIElementId(UIElementId.BuildingWindow);
                    }
                })
                .AddToScene();
        }

        private void ResetBuildings()
        {
            foreach (var buildingHighlight in _buildings.Values)
            {
                buildingHighlight.Value = false;
            }
        }

        private void ResetUIElementId(UIElementId uiElementId)
        {
            _uiElements[uiElementId].Value = false;
        }
    }
}
