/*
 * Defines a starting choice effect that reveals every tile of one type in the center quadrant. The
 * editor-set tile type goes into a result whose Apply calls the inherited Effects.
 * StartingChoiceEffects finds the center quadrant tiles of that type and explores each position.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Tiles;
using UnityEngine;
using static RALVALOR.Core.Models.StartingChoices.Options.Effects.StartingChoiceEffectResultExtensions;

namespace RALVALOR.Core.Models.StartingChoices.Options.Effects.RevealTilesOfTypeInCenter
{
    [Serializable]
    [SRName("Reveal Tiles Of Type In Center")]
    public class RevealTilesOfTypeInCenterEffect: IStartingChoiceEffectDefinition
    {
        [SerializeField]
        private TileType tileType;

        public IStartingChoiceEffectResult ToResult()
        {
            return new RevealTilesOfTypeInCenterEffectResult(tileType);
        }
    }

    public class RevealTilesOfTypeInCenterEffectResult: StartingChoiceEffectResult
    {
        private readonly TileType _tileType;

        public RevealTilesOfTypeInCenterEffectResult(TileType tileType)
        {
            _tileType = tileType;
        }

        public override void Apply()
        {
            Effects.RevealTilesForTileInCenter(_tileType);
        }

        public override string Description => ToDescriptionLocaKey(this).Format(new { tileType = _tileType.ToNameLocaKey().Localize() });
        /// <summary>
        /// Waits for map generation, since the tiles to reveal are looked up in the tile service
        /// and must exist first.
        /// </summary>
        public override StartingChoiceEffectApplicationTiming ApplicationTiming => StartingChoiceEffectApplicationTiming.AfterMapGeneration;
    }
}
