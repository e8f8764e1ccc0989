/*
 * Turns the altar site into terrain once the altar is built. On each monument creation, it
 * subscribes to that monument's altar-built event. When the event fires, it punches every tile
 * within the balancing hole radius of the hole center as a Hole, then marks the bridge tile as a
 * WalkableHole.
 */
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Monument;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Monument.Altar
{
    public class MonumentAltarHoleInitializer : IInitializable
    {
        private readonly IMonumentService _monumentService;
        private readonly ITileService _tileService;
        private readonly Balancing _balancing;

        public MonumentAltarHoleInitializer(IMonumentService monumentService,
                                            ITileService tileService,
                                            Balancing balancing)
        {
            _monumentService = monumentService;
            _tileService = tileService;
            _balancing = balancing;
        }

        public void Initialize()
        {
            _monumentService.OnMonumentCreatedAsObservable()
                            .Subscribe(created =>
                            {
                                // Monument.Value is read at creation time to find the altar to
                                // watch and read again at build time.
                                _monumentService.Monument.Value.Altar.OnAltarBuiltAsObservable().Subscribe(_ =>
                                {
                                    IMonumentAltar altar = _monumentService.Monument.Value.Altar;
                                    // The radius comes from balancing, not from the altar's own
                                    // hole radius.
                                    var altarHoleTiles = altar.HoleCenter.WithinDistance(_balancing.Monument.Altar.HoleRadius);
    
                                    _tileService.PunchHole(altarHoleTiles, TileHoleState.Hole);
                                    // This runs after PunchHole, so the bridge tile ends up
                                    // walkable even though it lies inside the punched disc.
                                    _tileService.Get(altar.BridgePosition).HoleState = TileHoleState.WalkableHole;
                                }).AddToScene();
                            }).AddToScene();
        }
    }
}
