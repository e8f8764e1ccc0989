/*
 * Describes spawning agents with preset needs, faction opinions and fear. The count goes into the
 * description key, and a parameter block is appended after it. That block is a newline followed by
 * the fear, needs and opinions sections joined by single spaces, so the spaces and the leading
 * newline appear even when all three sections are empty.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Effects
{
	public class SpawnAgentsWithParametersEffect : IEventEffect
	{
		private static readonly LocaKey NeedsLocaKey = new(TableReferenceId.Game, "tooltips.Needs");
		private static readonly LocaKey OpinionsLocaKey = new(TableReferenceId.Game, "tooltips.Opinions");
		private static readonly LocaKey FearLocaKey = new(TableReferenceId.Game, "tooltips.Fear");

		private readonly int _count;
		/// <summary>
		/// This dictionary and _opinions must be non-null, because the section builders read their
		/// Count.
		/// </summary>
		private readonly IDictionary<NeedType, int> _needs;
		private readonly IDictionary<FactionType, int> _opinions;
		private readonly int _fear;

		public SpawnAgentsWithParametersEffect(int count, IDictionary<NeedType, int> needs, IDictionary<FactionType, int> opinions, int fear)
		{
			_count = count;
			_needs = needs;
			_opinions = opinions;
			_fear = fear;
		}

		public string Description => EventEffectExtensions.ToDescriptionLocaKey(this).Format(_count) + CreateDescriptionString();

		private string CreateDescriptionString()
		{
			string tempFears = CreateFearString();
			string tempNeeds = CreateNeedsString();
			string tempOpinions = CreateOpinionsString();

			return "\n" + tempFears + " " + tempNeeds + " " + tempOpinions;
		}

		private string CreateNeedsString()
		{
			string combinedString = string.Empty;
			// Needs get no header line: after one newline, each entry adds a "name: colorized
			// value" line.
			if (_needs.Count > 0)
			{
				combinedString += "\n";

				_needs.Select(kvp => kvp.Key.ToNameLocaKey().Localize() + ": " + kvp.Value.ColorizeNeed() + "\n").ForEach(kvp => combinedString += kvp);
			}

			return combinedString;
		}

		private string CreateOpinionsString()
		{
			string combinedString = string.Empty;
			if (_opinions.Count > 0)
			{
				// Opinion values are printed as plain numbers, one entry per line, under a
				// localized header line.
				combinedString += "\n" + OpinionsLocaKey.Localize() + ":\n";

				_opinions.Select(kvp => kvp.Key.ToNameLocaKey().Localize() + ": " + kvp.Value + "\n").ForEach(kvp => combinedString += kvp);
			}

			return combinedString;
		}

		private string CreateFearString()
		{
			string combinedString = string.Empty;
			// A fear below zero, such as -1, leaves this section out; 0 and above are shown
			// through ColorizeFear.
			if (_fear > -1)
			{
				combinedString += "\n" + FearLocaKey.Localize() + ": " + _fear.ColorizeFear();
			}

			return combinedString;
		}
	}
}
