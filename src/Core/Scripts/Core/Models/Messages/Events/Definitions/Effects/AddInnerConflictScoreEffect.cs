/*
 * Describes an event effect that adds a score for one faction in an inner conflict, formatting the
 * conflict name, faction name and score into its text.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.InnerConflict;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
    public class AddInnerConflictScoreEffect : IEventEffect
    {
        private readonly InnerConflictType _innerConflictType;
        private readonly FactionType _factionType;
        private readonly int _score;

        public AddInnerConflictScoreEffect(InnerConflictType innerConflictType, FactionType factionType, int score)
        {
            _innerConflictType = innerConflictType;
            _factionType = factionType;
            _score = score;
        }

        /// <summary>
        /// The score goes in as a plain int, unlike the fear change in AgentsChangeFearEffect,
        /// which is colorized first.
        /// </summary>
        public string Description => EventEffectExtensions.ToDescriptionLocaKey(this)
            .Format(new { conflict = _innerConflictType.ToNameLocaKey().Localize(), faction = _factionType.ToNameLocaKey().Localize(), score = _score });
    }
}
