/*
 * Lets the player step the camera through unlocked quadrants, ordered by the tick each was
 * unlocked, wrapping around at both ends. The focused quadrant is kept in sync with the
 * current-quadrant stream and is also updated by the service's own moves. FocusingPossible turns
 * true once more than one quadrant is unlocked, and listeners are told through the event.
 * Initialize has to run first so that tracking and the unlock watch are set up.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Camera;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Models.Quadrants.Focusing
{
    public class QuadrantFocusService : IQuadrantFocusService, IInitializable
    {
        private readonly IQuadrantService _quadrantService;
        private readonly ICurrentQuadrantService _currentQuadrantService;
        private readonly ICameraRepositionService _cameraRepositionService;
        private readonly IMapShapeService _mapShapeService;
        private readonly IBuildingService _buildingService;

        private bool _focusingPossible;
        private QuadrantId _focusedQuadrant;

        public event FocusingPossibleChangedHandler OnFocusingPossibleChanged;

        public KeyCode FocusNextHotKey => KeyCode.E;
        public KeyCode FocusPreviousHotKey => KeyCode.Q;

        public bool FocusingPossible
        {
            get => _focusingPossible;
            private set
            {
                _focusingPossible = value;
                OnFocusingPossibleChanged?.Invoke(_focusingPossible);
            }
        } 

        public QuadrantFocusService(
            IQuadrantService quadrantService,
            ICurrentQuadrantService currentQuadrantService,
            ICameraRepositionService cameraRepositionService,
            IMapShapeService mapShapeService,
            IBuildingService buildingService
        )
        {
            _quadrantService = quadrantService;
            _currentQuadrantService = currentQuadrantService;
            _cameraRepositionService = cameraRepositionService;
            _mapShapeService = mapShapeService;
            _buildingService = buildingService;
        }

        public void Initialize()
        {
            _currentQuadrantService.OnCurrentQuadrantIdChangedAsObservable()
                .Subscribe(quadrantId => _focusedQuadrant = quadrantId)
                .AddToScene();

            // With one or no unlocked quadrant, the service waits for a change to an outpost
            // quadrant and recounts. TakeWhile ends this subscription at the first emission after
            // FocusingPossible has become true.
            if (_quadrantService.UnlockedQuadrants.ToList().Count <= 1) // Focusing not possible yet
            {
                _quadrantService.OnAnyQuadrantChangedAsObservable()
                    .TakeWhile(_ => !FocusingPossible)
                    .Where(quadrant => quadrant.Id.IsOutpostQuadrant())
                    .Subscribe(_ =>
                    {
                        if (_quadrantService.UnlockedQuadrants.Count() > 1) // Focusing possible
                        {
                            FocusingPossible = true;
                        }
                    })
                    .AddToScene();
            }
            else
            {
                FocusingPossible = true;
            }
        }

        public void FocusNext()
        {
            FocusQuadrant(GetAdjacentQuadrantId(true));
        }

        public void FocusPrevious()
        {
            FocusQuadrant(GetAdjacentQuadrantId(false));
        }

        private QuadrantId GetAdjacentQuadrantId(bool isNext)
        {
            var sortedUnlockedQuadrants = GetSortedUnlockedQuadrants();

            if (!IsFocusingValid(sortedUnlockedQuadrants))
            {
                return _focusedQuadrant;
            }

            // IsFocusingValid has already confirmed that the focused quadrant is in the list, so
            // this index is never -1.
            var currentIndex = sortedUnlockedQuadrants.FindIndex(q => q.Id == _focusedQuadrant);

            // Adding Count before the modulo keeps the previous index non-negative. With 3
            // quadrants, "previous" from 0 gives (0-1+3)%3 = 2, and "next" from 2 gives 3%3 = 0.
            var targetIndex = isNext
                ? (currentIndex + 1) % sortedUnlockedQuadrants.Count
                : (currentIndex - 1 + sortedUnlockedQuadrants.Count) % sortedUnlockedQuadrants.Count;

            return sortedUnlockedQuadrants[targetIndex].Id;
        }


        private List<IQuadrant> GetSortedUnlockedQuadrants()
        {
            // OrderBy is a stable sort, so quadrants unlocked on the same tick keep the order the
            // quadrant service yields them in.
            return _quadrantService.UnlockedQuadrants
                .OrderBy(q => q.TickUnlocked)
                .ToList();
        }

        private bool IsFocusingValid(IReadOnlyCollection<IQuadrant> unlockedQuadrants)
        {
            return unlockedQuadrants.Any(q => q.Id == _focusedQuadrant) && unlockedQuadrants.Count > 1;
        }

        private void FocusQuadrant(QuadrantId quadrantId)
        {
            // When focusing is not valid, GetAdjacentQuadrantId returns the current focus, and
            // this check skips the reposition.
            if (quadrantId == _focusedQuadrant)
            {
                return;
            }

            var positionToFocus = GetFocusPositionForQuadrant(quadrantId);

            _cameraRepositionService.RepositionInstant(positionToFocus);
            // The focus is stored here, so the next press steps on from this quadrant without
            // waiting for the current-quadrant stream.
            _focusedQuadrant = quadrantId;
        }
        
        private Position GetFocusPositionForQuadrant(QuadrantId quadrantId)
        {
            // An outpost quadrant centres on its OutpostFire when one stands in that quadrant.
            // Every other case falls back to the quadrant's centre from the map shape.
            if (quadrantId.IsOutpostQuadrant())
            {
                var outpostFire = _buildingService
                    .GetBuildingsOfType<OutpostFire>()
                    .FirstOrDefault(outpostFire => outpostFire.QuadrantId == quadrantId);

                if (outpostFire != null)
                {
                    return outpostFire.Center;
                }
            }

            return _mapShapeService.Shape.GetQuadrant(quadrantId).Center;
        }
    }
}
