/*
 * On initialisation, subscribes to hovered positions and keeps at most one tile hovered,
 * unhovering the previous tile before hovering the new one.
 */
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Models.Tiles {
    public class TileHoverInitializer : IInitializable {
        private readonly IPositionService _positionService;
        private readonly ITileService _tileService;

        [Inject]
        public TileHoverInitializer(IPositionService positionService, ITileService tileService) {
            _positionService = positionService;
            _tileService = tileService;
        }

        public void Initialize() {
            // Captured by OnHover, so it carries the last hovered tile across calls; the
            // subscription itself is tied to the scene.
            ITile hoveredTile = null;
            _positionService.OnPositionHoveredAsObservable()
                .Subscribe(OnHover)
                .AddToScene();

            void OnHover(Position position) {
                hoveredTile?.Hoverable.Unhover();
                hoveredTile = null;
                // Hovering a position with no tile leaves nothing hovered, since the old tile was
                // already cleared.
                if (_tileService.Exists(position)) {
                    hoveredTile = _tileService.Get(position);
                    hoveredTile.Hoverable.Hover();
                }
            }
        }
    }
}
