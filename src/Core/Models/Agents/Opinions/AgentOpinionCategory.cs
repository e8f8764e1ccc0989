/*
 * Converts an opinion score to Friend, Neutral or Adversary, colors text by category, and builds
 * the category's localization key.
 */
using System;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Agents.Opinions
{
	public static class AgentOpinionCategoryExtensions
	{
		public static AgentOpinionCategory ToAgentOpinionCategory(this int value)
		{
			// The bands are closed ranges: 25 to 50 is Friend, -25 to 24 Neutral, and -50 to -26
			// Adversary. So 25 gives Friend, 24 Neutral, -26 Adversary, and 51 or -51 throws.
			return value switch
			{
				var _ when 25 <= value && value <= 50 => AgentOpinionCategory.Friend,
				var _ when -25 <= value && value <= 24 => AgentOpinionCategory.Neutral,
				var _ when -50 <= value && value <= -26 => AgentOpinionCategory.Adversary,
				_ => throw new ArgumentOutOfRangeException(nameof(value), value, $"must be in range of [-50, 50]")
			};
		}

		public static string Colorize(this AgentOpinionCategory category, string value)
		{
			// Neutral text is returned unchanged; only the other two categories are wrapped in
			// color.
			return category switch
			{
				AgentOpinionCategory.Adversary => value.ToRed(),
				AgentOpinionCategory.Neutral => value,
				AgentOpinionCategory.Friend => value.ToGreen(),
				_ => throw new ArgumentOutOfRangeException(nameof(category), category, null)
			};
		}

		public static LocaKey ToNameLocaKey(this AgentOpinionCategory category)
		{
			// The key is built from the enum name, so renaming a category changes the key it looks
			// up.
			return new LocaKey(TableReferenceId.Tribe, $"opinions.AgentOpinionCategories.{category}");
		}
	}
}
