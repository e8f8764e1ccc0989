/*
 * Tracks which map quadrant holds the focused position. Initialize subscribes to position focus
 * and maps each focused position inside the map shape to a quadrant id. The id goes through the
 * private setter, which raises OnCurrentQuadrantIdChanged only when it differs from the stored id.
 */
using RALVALOR.Core.Maps.Shapes;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Quadrants
{
    public class CurrentQuadrantService : ICurrentQuadrantService, IInitializable
    {
        private readonly IPositionService _positionService;
        private readonly IMapShapeService _mapShapeService;

        /// <summary>
        /// Stays Center until a focused position inside the map arrives.
        /// </summary>
        private QuadrantId _currentQuadrantId = QuadrantId.Center;

        [Inject]
        public CurrentQuadrantService(IPositionService positionService, IMapShapeService mapShapeService)
        {
            _positionService = positionService;
            _mapShapeService = mapShapeService;
        }

        public void Initialize()
        {
            _positionService.OnPositionFocusedAsObservable().Subscribe(position =>
            {
                var mapShape = _mapShapeService.Shape;
                // Positions outside the shape are ignored, so the last quadrant stays current.
                if (mapShape.Contains(position))
                {
                    CurrentQuadrantId = mapShape.GetQuadrantId(position);
                }
            }).AddToScene();
        }

        public event CurrentQuadrantIdChangedHandler? OnCurrentQuadrantIdChanged;

        public QuadrantId CurrentQuadrantId
        {
            get => _currentQuadrantId;
            private set
            {
                // Refocusing within the same quadrant raises no event.
                if (_currentQuadrantId != value)
                {
                    _currentQuadrantId = value;
                    OnCurrentQuadrantIdChanged?.Invoke(value);
                }
            }
        }
    }
}
