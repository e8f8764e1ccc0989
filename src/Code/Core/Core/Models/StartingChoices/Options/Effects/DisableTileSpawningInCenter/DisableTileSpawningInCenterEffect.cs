/*
 * Defines a starting choice effect that stops one tile type from spawning in the center quadrant.
 * The editor-set tile type goes from the definition into a result. Apply passes it to the
 * inherited Effects, whose StartingChoiceEffects implementation removes that type from the map
 * generator's center quadrant resources.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Tiles;
using UnityEngine;
using static RALVALOR.Core.Models.StartingChoices.Options.Effects.StartingChoiceEffectResultExtensions;

namespace RALVALOR.Core.Models.StartingChoices.Options.Effects.DisableTileSpawningInCenter
{
    [Serializable]
    [SRName("Disable Tile Spawning In Center")]
    public class DisableTileSpawningInCenterEffect: IStartingChoiceEffectDefinition
    {
        [SerializeField]
        private TileType tileType;

        public IStartingChoiceEffectResult ToResult()
        {
            return new DisableTileSpawningInCenterEffectResult(tileType);
        }
    }

    public class DisableTileSpawningInCenterEffectResult: StartingChoiceEffectResult
    {
        private readonly TileType _tileType;

        public DisableTileSpawningInCenterEffectResult(TileType tileType)
        {
            _tileType = tileType;
        }

        public override void Apply()
        {
            Effects.DisableTileSpawningInCenter(_tileType);
        }

        public override string Description => ToDescriptionLocaKey(this).Format(new { tileType = _tileType.ToNameLocaKey().Localize() });
        /// <summary>
        /// Applied instantly because it edits map generator parameters, which can only shape a map
        /// that has not been generated yet.
        /// </summary>
        public override StartingChoiceEffectApplicationTiming ApplicationTiming => StartingChoiceEffectApplicationTiming.Instant;
    }
}
