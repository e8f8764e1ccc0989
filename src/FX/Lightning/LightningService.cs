/*
 * Each tick, if the effective graphics profile has lightning active and its per-tick probability
 * roll passes, the service picks one random explored position and raises the strike event with it.
 * If that yields null it tries a random visible position instead. Nothing is raised when the
 * profile is inactive, the roll fails, or both picks are null.
 */
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.Exploration;
using RALVALOR.Core.Models.Graphics;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Time;
using Zenject;

namespace RALVALOR.Core.Models.FX {

    public class LightningService : ILightningService {
        private readonly ITileExplorationService _tileExplorationService;
        private readonly IGraphicsProfilesService _graphicsProfilesService;

        [Inject]
        public LightningService(ITileExplorationService tileExplorationService, IGraphicsProfilesService graphicsProfilesService) {
            _tileExplorationService = tileExplorationService;
            _graphicsProfilesService = graphicsProfilesService;
        }

        public event LightningChangedHandler OnLightningStruck;

        /// <summary>
        /// The profile is read again on every tick, so switching lightning on or off takes effect
        /// from the next tick.
        /// </summary>
        public void Tick(Tick tick) {
            var graphics = _graphicsProfilesService.EffectiveProfile.Lightning;
            if (!graphics.Active) {
                return;
            }

            if (graphics.ProbabilityPerTick.Evaluate()) {
                // A null pick moves on to the visible positions.
                var position = _tileExplorationService.ExploredPositions.TakeRandomOne();
                if (position != null) {
                    OnLightningStruck?.Invoke(position);
                } else {
                    position = _tileExplorationService.VisiblePositions.TakeRandomOne();
                    if (position != null) {
                        OnLightningStruck?.Invoke(position);
                    }
                }
            }
        }
    }
}
